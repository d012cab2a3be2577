// The host's part of the editor: builds each scene and the prefabs in code, with the first
// commit's scripts wired as the scene and prefab files would wire them. Art is blank placeholders.
using System;
using System.Collections.Generic;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each scene builder starts a fresh roots list, creates inactive root objects through Root, wires
/// their fields and child objects, and calls WakeAll last, so Awake runs only once every reference
/// is in place. MainScene first registers the game prefabs, which are built inactive, kept out of
/// roots and handed to Engine.RegisterPrefab. The small helpers Child, Art, Image, Button, Label
/// and Panel build the pieces with blank 4x4 sprites.
/// </summary>
public static class Scenes
{
    // Where NewBehaviourScript fetches the game's parameters; the program points it at the
    // game-server stand-in.
    public static string gameParamUrl;

    /// <summary>
    /// The top-level objects of the scene being built, in creation order; WakeAll activates them in
    /// that order. Each builder assigns a new list first, so Root called before any builder has run
    /// would throw on a null list.
    /// </summary>
    static List<GameObject> roots;

    /// <summary>
    /// Maps scene names to their builders; Program loads one by name, "Main" when no name is given.
    /// </summary>
    public static void RegisterAll()
    {
        Engine.RegisterScene("Main", MainScene);
        Engine.RegisterScene("ZYSDKExample", ZYSDKExampleScene);
        Engine.RegisterScene("ZYAdAggregateExample", ZYAdAggregateExampleScene);
        Engine.RegisterScene("Entry", EntryScene);
    }

    // Objects are built inactive so their fields are set before Awake, then woken in order.
    static GameObject Root(string name, params Type[] types)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        // Components added while the object is inactive do not get Awake until WakeAll, and the
        // order of roots sets the wake order: in MainScene the camera wakes first and
        // BusinessManager last.
        foreach (Type t in types) go.AddComponent(t);
        roots.Add(go);
        return go;
    }

    static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, bool ui = false)
    {
        // UI children get a RectTransform at creation, which Image, Text and Button sit on; other
        // children keep a plain Transform.
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // With worldPositionStays false the position set next is local to the parent: the Arrow at
        // (0, 0.6) under the Pointer at y = -3.85 ends up at world y = -3.25.
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static void WakeAll()
    {
        // A child whose own active flag is off stays hidden after its root wakes, which is how the
        // inactive panels made by Panel stay hidden.
        foreach (GameObject root in roots) root.SetActive(true);
    }

    static Sprite Blank(string name)
    {
        // A new 4x4 texture and sprite are made on each call, with the pivot at the centre and the
        // sprite named after the object or field it fills.
        Sprite sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    static SpriteRenderer Art(GameObject go, float size = 1)
    {
        SpriteRenderer r = go.AddComponent<SpriteRenderer>();
        r.sprite = Blank(go.name);
        // The scale is uniform in x and y; Program.Show skips an object whose world x scale is 0.
        go.transform.localScale = new Vector3(size, size, 1);
        return r;
    }

    static GameObject Image(GameObject parent, string name, float x = 0, float y = 0)
    {
        GameObject go = Child(parent, name, x, y, true);
        // Any object with an Image counts as drawn in Program.Show, sprite or not.
        go.AddComponent<Image>().sprite = Blank(name);
        return go;
    }

    static GameObject Button(GameObject parent, string name, UnityAction onClick, float x = 0, float y = 0)
    {
        GameObject go = Image(parent, name, x, y);
        Button button = go.AddComponent<Button>();
        // A null onClick adds no listener here; the button sound is added to the canvas buttons
        // later in MainScene.
        if (onClick != null) button.onClick.AddListener(onClick);
        return go;
    }

    static Text Label(GameObject parent, string name, string text, float x = 0, float y = 0)
    {
        Text label = Child(parent, name, x, y, true).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Panel(GameObject parent, string name, bool active)
    {
        GameObject go = Child(parent, name, 0, 0, true);
        // Only the panel's own flag is set, so a panel built inactive keeps all its descendants
        // hidden after WakeAll, whatever their own flags are.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The template is tagged before build runs and is never added to roots, so WakeAll does not
    /// activate it.
    /// </summary>
    static void Prefab(string name, Action<GameObject> build, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.tag = tag;
        build(go);
        Engine.RegisterPrefab(go);
    }

    /// <summary>
    /// Component order on a pickup is SpriteRenderer, trigger CircleCollider2D of the given radius,
    /// RowObject, and then T, which is returned.
    /// </summary>
    static T RowObject<T>(GameObject go, float triggerRadius) where T : Component
    {
        Art(go);
        CircleCollider2D c = go.AddComponent<CircleCollider2D>();
        c.radius = triggerRadius;
        c.isTrigger = true;
        go.AddComponent<RowObject>();
        return go.AddComponent<T>();
    }

    static void Laser(GameObject go, float angle)
    {
        GameObject beam = Child(go, "Laser");
        SpriteRenderer sprite = Art(beam);
        // This replaces the scale Art just set: the beam is 12 long and 0.1 thick before the
        // rotation, so an angle of 0 lies along x and 90 along y.
        beam.transform.localScale = new Vector3(12, 0.1f, 1);
        beam.transform.localRotation = Quaternion.Euler(0, 0, angle);
        go.AddComponent<LaserEffect>().laserSprite = sprite;
    }

    static void Bricks(GameObject go, bool half)
    {
        SpriteRenderer sprite = Art(go);
        // Half bricks get a CircleCollider2D and full bricks a BoxCollider2D, each left at its
        // default size.
        if (half) go.AddComponent<CircleCollider2D>();
        else go.AddComponent<BoxCollider2D>();
        go.AddComponent<RowObject>();
        Brick brick = go.AddComponent<Brick>();
        brick.spriteRenderer = sprite;
        // The life number is a TextMesh on a "LifeText" child, so it is scaled with the brick.
        brick.lifeText = Child(go, "LifeText").AddComponent<TextMesh>();
    }

    static void GamePrefabs()
    {
        Prefab("Row", go => go.AddComponent<Row>());
        // Both brick prefabs carry the "Brick" tag; the other prefabs keep the default "Untagged".
        Prefab("Brick", go => Bricks(go, false), "Brick");
        Prefab("HalfBrick", go => Bricks(go, true), "Brick");
        Prefab("PlusBonus", go =>
        {
            RowObject<PlusBonus>(go, 0.25f);
            // The inner circle is a child at 0.6 scale, and it is the child that carries
            // UpdateSizeObj, not the bonus root.
            Art(Child(go, "Circle"), 0.6f).gameObject.AddComponent<UpdateSizeObj>();
        });
        Prefab("HorizontalBonus", go => { RowObject<HorizontalBonus>(go, 0.25f); Laser(go, 0); });
        Prefab("VerticalBonus", go => { RowObject<VerticalBonus>(go, 0.25f); Laser(go, 90); });
        Prefab("BounceBonus", go => RowObject<BounceBonus>(go, 0.25f));
        Prefab("Coin", go => RowObject<Coin>(go, 0.25f));
        Prefab("hitParticle", go =>
        {
            Art(go, 0.3f);
            HitParticle particle = go.AddComponent<HitParticle>();
            // hitParticle lasts 0.5 s, while BallPlus1 below lasts 1 s.
            particle.time = 0.5f;
            particle.audioSource = go.AddComponent<AudioSource>();
        });
        Prefab("BallPlus1", go =>
        {
            go.AddComponent<TextMesh>().text = "+1";
            go.AddComponent<HitParticle>().time = 1;
        });
        Prefab("CoinPlus1", go =>
        {
            go.AddComponent<TextMesh>();
            go.AddComponent<CoinPlus1>().destroyTime = 1;
        });
    }

    // The game: walls 1 unit wide at x = ±3 leave a field 5 wide, from y = 4 down to the
    // launch line at y = -3.85.
    public static void MainScene()
    {
        // A new list, so roots left from an earlier build are not woken again; the prefabs are
        // registered before any root exists.
        roots = new List<GameObject>();
        GamePrefabs();

        GameObject camera = Root("Main Camera", typeof(Camera), typeof(UpdateSize));
        camera.tag = "MainCamera";
        // The camera sits at z = -10, behind the z = 0 plane where every other object is placed.
        camera.transform.position = new Vector3(0, 0, -10);

        GameBounds bounds = Root("GameBounds").AddComponent<GameBounds>();
        // Each wall is a child of GameBounds whose BoxCollider2D is w by h, centred on the child
        // at (x, y).
        BoxCollider2D Wall(string name, float x, float y, float w, float h)
        {
            BoxCollider2D wall = Child(bounds.gameObject, name, x, y).AddComponent<BoxCollider2D>();
            wall.size = new Vector2(w, h);
            return wall;
        }
        // Side walls 1 wide centred at x = ±3 span 2.5 to 3.5, leaving 5 units between them; the
        // upper wall centred at 4.5 with height 1 has its lower edge at y = 4.
        bounds.leftBound = Wall("LeftBound", -3, 0, 1, 12).gameObject;
        bounds.rightBound = Wall("RightBound", 3, 0, 1, 12).gameObject;
        bounds.uppderBound = Wall("UpperBound", 0, 4.5f, 7, 1).gameObject;
        BoxCollider2D bottom = Wall("BottomBound", 0, -4.5f, 7, 1);
        // As a trigger, the bottom bound reports contacts instead of bouncing balls back, and its
        // SpriteRenderer is given to BottomBound.
        bottom.isTrigger = true;
        bottom.gameObject.AddComponent<BottomBound>().spriteRenderer = bottom.gameObject.AddComponent<SpriteRenderer>();
        bounds.bottomBound = bottom.gameObject;
        // The band is centred at -3.575 and 0.75 high, so it covers y = -3.95 to -3.2 across the
        // 5-unit field, with the launch line at -3.85 inside it.
        BoxCollider2D gameOver = Wall("GameOverBound", 0, -3.575f, 5, 0.75f);
        gameOver.isTrigger = true;
        // Unity reports trigger contacts only when a Rigidbody2D is on one side; being kinematic,
        // this body ignores gravity and forces.
        gameOver.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        gameOver.gameObject.AddComponent<GameOverBound>();

        ColorsManager colors = Root("ColorsManager").AddComponent<ColorsManager>();
        colors.brickColorOnMaxLife = new Color(1, 0.3f, 0.3f);
        colors.brickColorOnMinLife = new Color(0.3f, 0.6f, 1);

        GameObject canvas = Root("Canvas");
        // Only MainMenu starts active; the other seven panels start hidden.
        GameObject menu = Panel(canvas, "MainMenu", true);
        GameObject inGame = Panel(canvas, "InGame", false);
        GameObject pause = Panel(canvas, "Pause", false);
        GameObject oneMoreChance = Panel(canvas, "OneMoreChance", false);
        GameObject gameOverPanel = Panel(canvas, "GameOver", false);
        GameObject getMoney = Panel(canvas, "GetMoney", false);
        GameObject tutorial = Panel(canvas, "Tutorial", false);
        GameObject internet = Panel(canvas, "Internet", false);

        ScoreHandler score = Root("ScoreHandler").AddComponent<ScoreHandler>();
        // Both labels sit on the InGame panel, so they appear only once that panel is shown.
        score.scoreText = Label(inGame, "ScoreText", "0", 0, 600);
        score.specialPointsText = Label(inGame, "CoinsText", "0", 300, 600);
        GameManager game = Root("GameManager").AddComponent<GameManager>();
        game.hideHelpLineAfterXScore = 50;
        Root("RowsManager", typeof(RowsManager));
        Root("RowsGenerator", typeof(RowsGenerator));
        Root("BallsContainer", typeof(BallsContainer));
        Root("GraphicEffectsContainer", typeof(GraphicEffectsContainer));
        Root("StuckFixer", typeof(StuckFixer));
        Root("DoubleCoin", typeof(DoubleCoin));

        GameObject ball = Root("Ball");
        ball.tag = "Ball";
        // The template ball starts at x = 100, far outside the walls at ±3.
        ball.transform.position = new Vector3(100, 0, 0);
        ball.AddComponent<Rigidbody2D>();
        Art(ball, 0.2f);
        Ball ballScript = ball.AddComponent<Ball>();
        // Ball.Shoot adds a force of velocity * ballSpeed along the aim, here 400 * 1 = 400.
        ballScript.velocity = 400;
        ballScript.ballSpeed = 1;
        GameObject ballCollider = Child(ball, "BallCollider");
        // The radius is in the child's space under a root scaled 0.2, so the world radius is 0.5 *
        // 0.2 = 0.1.
        ballCollider.AddComponent<CircleCollider2D>().radius = 0.5f;
        ballCollider.AddComponent<TrailRenderer>();

        Root("DragHandler", typeof(DragHandler));
        Root("ShootHandler", typeof(ShootHandler));
        GameObject pointer = Root("Pointer", typeof(Pointer));
        // The pointer sits on the launch line, and Ball.moveToPointer moves each ball to wherever
        // the pointer is.
        pointer.transform.position = new Vector3(0, -3.85f, 0);
        Arrow arrow = Child(pointer, "Arrow", 0, 0.6f).AddComponent<Arrow>();
        arrow.spriteRenderer = Art(arrow.gameObject, 0.3f);
        GameObject helpLine = Child(pointer, "HelpLine");
        // The help-line sprite is half-transparent white and sits 2 units above the HelpLine
        // object.
        Art(Child(helpLine, "HelpLineSprite", 0, 2)).color = new Color(1, 1, 1, 0.5f);
        helpLine.AddComponent<HelpLine>();
        Art(Root("TouchPoint"), 0.5f).gameObject.AddComponent<TouchPoint>();

        GameObject character = Root("Character", typeof(Character));
        // The character starts at the same point as the pointer.
        character.transform.position = new Vector3(0, -3.85f, 0);
        GameObject mainBall = Child(character, "MainBall");
        GameObject ballSprite = Child(Child(mainBall, "Holder"), "BallSprite");
        Art(ballSprite, 0.2f);
        ballSprite.AddComponent<TrailRenderer>();
        ballSprite.AddComponent<BallSprite>();
        mainBall.AddComponent<MainBall>();
        // The shadow is 0.15 below the character, at the ball sprite's 0.2 scale.
        Art(Child(character, "Shadow", 0, -0.15f), 0.2f).gameObject.AddComponent<ShadowColor>();


        SoundsManager sounds = Root("SoundsManager").AddComponent<SoundsManager>();
        // Each sound gets its own child object and AudioSource.
        AudioSource Sound(string name) { return Child(sounds.gameObject, name).AddComponent<AudioSource>(); }
        sounds.bounceAudio = Sound("BounceAudio");
        sounds.brickHitAudio = Sound("BrickHitAudio");
        sounds.buttonAudio = Sound("ButtonAudio");
        sounds.coinAudio = Sound("CoinAudio");
        sounds.gameOverAudio = Sound("GameOverAudio");
        sounds.laserAudio = Sound("LaserAudio");
        sounds.plusOneAudio = Sound("PlusOneAudio");

        ShopBallsContainer shop = Root("ShopBallsContainer").AddComponent<ShopBallsContainer>();
        // The shop holds a single item, DefaultBall, and ShopHandler is given that same item as
        // the one in use.
        shop.BallItem = new[] { Child(shop.gameObject, "DefaultBall").AddComponent<ShopItem>() };
        Root("ShopHandler").AddComponent<ShopHandler>().shopItemToUse = shop.BallItem[0];
        Root("Leaderboard").AddComponent<Leaderboard>().leaderboardId = "best_score";

        CommentManager comment = Root("CommentManager").AddComponent<CommentManager>();
        Root("RateManager").AddComponent<RateManager>().androidAppStoreUrl = "market://details?id=com.example.bricks";
        // The URL is copied when the scene is built, so it must be set before the scene loads; a
        // later change to Scenes.gameParamUrl does not reach this component.
        Root("NewBehaviourScript").AddComponent<NewBehaviourScript>().gameParamUrl = gameParamUrl;

        // The screens and their buttons.
        InGameGUI inGameGUI = inGame.AddComponent<InGameGUI>();
        MainMenuGUI mainMenuGUI = menu.AddComponent<MainMenuGUI>();
        mainMenuGUI.inGameGUI = inGameGUI;
        // The panel references are all given here, before WakeAll, and the tutorial and get-money
        // panels get their components at the same time.
        GUIManager gui = canvas.AddComponent<GUIManager>();
        gui.inGameGUI = inGameGUI;
        gui.mainMenuGUI = mainMenuGUI;
        gui.gameOverGUI = gameOverPanel;
        gui.oneMoreChanceGUI = oneMoreChance;
        gui.pauseGUI = pause;
        gui.tutorialGUI = tutorial.AddComponent<TutorialGUI>();
        gui.getMoneyGUI = getMoney.AddComponent<GetMoney>();

        LanguageManager language = Root("LanguageManager").AddComponent<LanguageManager>();
        language.titlelogo = Image(menu, "TitleLogo", 0, 300);
        // Listeners point at methods of the components made above; the shop and help buttons get
        // none.
        language.startbutton = Button(menu, "StartButton", mainMenuGUI.OnPlayButtonClicked);
        language.shopbutton = Button(menu, "ShopButton", null, 0, -150);
        language.helpbutton = Button(menu, "HelpButton", null, -200, -300);
        language.pinglunbutton = Button(menu, "RateButton", comment.MyComment, 200, -300);
        language.selectball = Image(menu, "SelectBall", 0, -450);

        inGameGUI.speedUpIcon = Button(inGame, "SpeedUpIcon", game.SpeedUp, 300, 500);
        // The icon's own flag is turned off here; InGameGUI.ShowSpeedUpIcon turns it back on, and
        // it shows only while the InGame panel is also active.
        inGameGUI.speedUpIcon.SetActive(false);
        // The pause button leads to GUIManager.OnPauseButtonClicked, which sets Time.timeScale to
        // 0 until resume.
        language.zantingbutton = Button(inGame, "PauseButton", gui.OnPauseButtonClicked, -300, 600);
        inGame.AddComponent<NonDrawingGraphic>();
        language.plaubutton = Button(pause, "ResumeButton", gui.OnResumeButtonClicked);

        language.onemorechancebutton = Image(oneMoreChance, "OneMoreChanceTitle", 0, 200);
        language.fuhuobutton = Button(oneMoreChance, "ReviveButton", gui.OnReviveButtonClicked);
        // The shaking settings are set one at a time on the same component.
        language.fuhuobutton.AddComponent<ShakingEffect>().shakingPower = 5;
        language.fuhuobutton.GetComponent<ShakingEffect>().shakingVelocity = 0.1f;
        language.leave = Button(oneMoreChance, "GiveUpButton", gui.OnGiveUpButtonClicked, 0, -200);

        language.shareUITitle = Image(gameOverPanel, "ShareTitle", 0, 400);
        language.shareUIScoreText = Label(gameOverPanel, "ShareScoreText", "", 0, 250);
        language.shareUIMaxScoreText = Label(gameOverPanel, "ShareMaxScoreText", "", 0, 150);
        language.shareUIQRCodeText = Label(gameOverPanel, "ShareQRCodeText", "", 0, 50);
        language.playbutton = Button(gameOverPanel, "PlayAgainButton", gui.OnPlayAgainButtonClicked, 0, -100);
        language.homebutton = Button(gameOverPanel, "HomeButton", gui.OnHomeButtonClicked, -200, -250);
        language.shareButton = Button(gameOverPanel, "ShareButton", gui.OnShareButtonClicked, 200, -250);
        language.getcoinbutton = Button(gameOverPanel, "GetCoinButton", gui.OnGetCoinButtonClicked, 0, -400);

        language.getcoin = Image(getMoney, "GetCoinTitle", 0, 200);
        Label(getMoney, "PauseText", "0");
        language.buttonok = Button(getMoney, "OkButton", gui.getMoneyGUI.OnClickOk, 0, -200);
        language.getcoinbuttonok = Image(getMoney, "GetCoinOk", 0, -300);

        language.image1 = Image(tutorial, "TutorialImage", 0, 0);
        language.image1.AddComponent<CanvasRenderer>();
        language.image1.AddComponent<IntermittentVisibility>().visibleDuration = 0.8f;
        language.image1.GetComponent<IntermittentVisibility>().hiddenDuration = 0.4f;
        // The tutorial and internet close buttons only deactivate their own panel.
        Button(tutorial, "TutorialCloseButton", () => tutorial.SetActive(false), 0, -400);
        language.internetbutton = Image(internet, "InternetTitle");
        language.internetbuttonok = Button(internet, "InternetOkButton", () => internet.SetActive(false), 0, -200);

        // Type.GetFields returns the public fields, and each is filled by its type: a Sprite field
        // gets a blank sprite named after the field, and a string field whose name begins with
        // "CN" gets "分数", any other string field "Score".
        foreach (var field in typeof(LanguageManager).GetFields())
        {
            if (field.FieldType == typeof(Sprite)) field.SetValue(language, Blank(field.Name));
            if (field.FieldType == typeof(string)) field.SetValue(language, field.Name.Substring(0, 2) == "CN" ? "分数" : "Score");
        }

        // This runs after every button and its own listener exist, so the sound listener comes
        // after the button's action in invocation order.
        foreach (Button b in canvas.GetComponentsInChildren<Button>()) b.onClick.AddListener(sounds.PlayButtonAudio);

        // ZYTools and ShareSDK are added together with the root, before BusinessManager is added
        // and given the menu and in-game GUIs.
        GameObject business = Root("BusinessManager", typeof(ZYTools), typeof(ShareSDK));
        BusinessManager manager = business.AddComponent<BusinessManager>();
        manager.mainMenuGUI = mainMenuGUI;
        manager.inGameGUI = inGameGUI;

        // Called last, so every field above is set before any Awake runs.
        WakeAll();
    }

    public static void ZYSDKExampleScene()
    {
        roots = new List<GameObject>();
        GameObject canvas = Root("Canvas", typeof(ZYTools));
        ZYSDKExample example = canvas.AddComponent<ZYSDKExample>();
        // ZYTools comes from the same canvas object, where Root added it before the example.
        example.zyTools = canvas.GetComponent<ZYTools>();
        example.zyKey = "YOUR_ZYTOOLS_APP_KEY";
        Button(canvas, "ShowBigPicButton", example.OnZYSDKShowBigPicButtonClicked, 0, 300);
        Button(canvas, "ShowTriangleAdButton", example.OnZYSDKShowTriangleAdButtonClicked, -200, 150);
        Button(canvas, "HideTriangleAdButton", example.OnZYSDKHideTriangleAdButtonClicked, 200, 150);
        Button(canvas, "ShowCircleAdButton", example.OnZYSDKShowCircleAdButtonClicked, -200, 0);
        Button(canvas, "HideCircleAdButton", example.OnZYSDKHideCircleAdButtonClicked, 200, 0);
        Button(canvas, "ReviewPortButton", example.OnZYSDKReviewPortButtonClicked, 0, -150);
        Button(canvas, "RateButton", example.OnZYSDKRateButtonClicked, 0, -300);
        WakeAll();
    }

    public static void ZYAdAggregateExampleScene()
    {
        roots = new List<GameObject>();
        // Both ZYTools and ZYAdAggregate are on the canvas, and the example reads them back with
        // GetComponent.
        GameObject canvas = Root("Canvas", typeof(ZYTools), typeof(ZYAdAggregate));
        ZYAdAggregateExample example = canvas.AddComponent<ZYAdAggregateExample>();
        example.zyTools = canvas.GetComponent<ZYTools>();
        example.zyAd = canvas.GetComponent<ZYAdAggregate>();
        example.zyKey = "YOUR_ZYTOOLS_APP_KEY";
        example.appId = "YOUR_APP_ID";
        example.outputText = Label(canvas, "OutputText", "", 0, 400);
        // Button returns the GameObject, so GetComponent picks out the Button component that the
        // example stores.
        example.showBannerButton = Button(canvas, "ShowBannerButton", example.OnShowBannerButtonClicked, -200, 150).GetComponent<Button>();
        example.hideBannerButton = Button(canvas, "HideBannerButton", example.OnHideBannerButtonClicked, 200, 150).GetComponent<Button>();
        example.showInterstitialButton = Button(canvas, "ShowInterstitialButton", example.OnShowInterstitialButtonClicked, 0, 0).GetComponent<Button>();
        example.showVideoButton = Button(canvas, "ShowVideoButton", example.OnShowVideoButtonClicked, 0, -150).GetComponent<Button>();
        WakeAll();
    }

    public static void EntryScene()
    {
        roots = new List<GameObject>();
        // The scene is a single root carrying Entry.
        Root("Entry", typeof(Entry));
        WakeAll();
    }
}
