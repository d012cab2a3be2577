using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using cn.sharesdk.unity3d;
using Umeng;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameFlowTests : GameTest
{
    static GameObject Find(string name) { return GameObject.Find(name); }
    static int Balls() { return BallsContainer.instance.childCount(); }
    static List<Row> Rows() { return RowsManager.instance.rows; }

    // SaveLayout, then an edit of the saved JSON.
    static void SaveEdited(Action<JsonNode> edit, int score, int balls, params string[] rows)
    {
        SaveLayout(score, balls, rows);
        JsonNode json = JsonNode.Parse(File.ReadAllText(SavePath));
        edit(json);
        File.WriteAllText(SavePath, json.ToJsonString());
    }

    // Rows saved bottom first, as the game's own saves list them; a straight shot turns the bottom brick into GameOverBound.
    static void BrickReachesBottom(int gameOvers)
    {
        SaveEdited(j =>
        {
            JsonArray rows = j["rows"].AsArray();
            List<JsonNode> list = rows.Reverse().ToList();
            rows.Clear();
            foreach (JsonNode row in list) rows.Add(row);
            j["game_over_count"] = gameOvers;
        }, 5, 1, "9", "9", "9", "9", "9", "9", "9");
        ToGameOver();
    }

    static void ToGameOver()
    {
        Play();
        Volley(0, 0);
        Assert.True(Engine.RunUntil(() => Find("OneMoreChance") != null, 2));
    }

    [Fact]
    public void BallHittingOnlyWallsGetsBouncerAtCentre()
    {
        SaveLayout(5, 2);
        Play();
        StuckFixer.instance.maxOnlyBoundHits = 3;
        Fire(2.5f, 0); // right wall, top wall, left wall
        Assert.True(Engine.RunUntil(() => Rows().Count > 0, 3));
        RowObject bouncer = Rows()[0].rowObjects.Single();
        Ball[] balls = BallsContainer.instance.GetComponentsInChildren<Ball>();
        Assert.Equal(RowObject.ObjectType.BOUNCEBONUS, bouncer.objectType);
        Assert.Equal(0, bouncer.transform.position.x);
        Assert.Contains(balls, b => Math.Abs(b.transform.position.y - bouncer.transform.position.y) < 0.001f);
        Assert.All(balls, b => Assert.Equal(0, b.boundOnlyHits));
    }

    [Fact]
    public void HitOnBrickResetsWallCount()
    {
        SaveLayout(5, 1, "", "....9.");
        Play();
        Fire(2.5f, 0);
        Ball ball = BallsContainer.instance.GetComponentInChildren<Ball>();
        Assert.True(Engine.RunUntil(() => ball.boundOnlyHits == 1, 2));
        Assert.True(Engine.RunUntil(() => ball.boundOnlyHits != 1, 2));
        Assert.Equal(0, ball.boundOnlyHits);
        Assert.Equal(8, Rows()[1].rowObjects[0].brickComponent.life);
        Assert.Contains("BrickHitAudio", Engine.sounds);
    }

    [Fact]
    public void SpeedUpIconAfterSixSecondsDoublesTimeUntilNextTurn()
    {
        SaveLayout(5, 160);
        Play();
        Fire(0, 0);
        Engine.Run(5.9f);
        Assert.Null(Find("SpeedUpIcon"));
        Engine.Run(0.2f);
        Assert.True(Engine.Press("SpeedUpIcon"));
        Assert.Equal(2, Time.timeScale);
        Assert.Null(Find("SpeedUpIcon"));
        Assert.True(Engine.RunUntil(() => Balls() == 0, 10));
        Assert.True(Engine.RunUntil(() => Time.timeScale == 1, 0.5f));
    }

    [Fact]
    public void PauseStopsTheTurnUntilResume()
    {
        SaveLayout(5, 1, "9");
        Play();
        Fire(0, 0);
        Engine.Run(0.3f);
        Assert.True(Engine.Press("PauseButton"));
        Assert.Equal(GameManager.GameState.gamepause, GameManager.instance.gameState);
        Vector3 place = BallsContainer.instance.GetComponentInChildren<Ball>().transform.position;
        Engine.Run(5);
        Assert.Equal(place, BallsContainer.instance.GetComponentInChildren<Ball>().transform.position);
        Assert.Single(Rows());
        Assert.Equal(5, ScoreHandler.instance.score);
        Assert.True(Engine.Press("ResumeButton"));
        Assert.Null(Find("Pause"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(GameManager.GameState.game, GameManager.instance.gameState);
        Assert.True(Engine.RunUntil(() => Rows().Count == 2, 6));
        Assert.Equal(6, ScoreHandler.instance.score);
    }

    [Fact]
    public void GameOverOffersOneMoreChanceAndReviveClearsBottomRows()
    {
        BrickReachesBottom(0);
        Assert.Equal(GameManager.GameState.gameover, GameManager.instance.gameState);
        Assert.Contains("GameOverAudio", Engine.sounds);
        Assert.Contains("DestroyBannerAd()", Engine.androidCalls);
        RectTransform revive = (RectTransform)Find("ReviveButton").transform;
        var places = new List<Vector2>();
        for (int i = 0; i < 5; i++) { Engine.Run(0.1f); places.Add(revive.anchoredPosition); }
        Assert.All(places, p => Assert.True(p.magnitude <= 5.001f));
        Assert.True(places.Select(p => p.x).Distinct().Count() > 1);
        Assert.True(Engine.Press("ReviveButton"));
        Assert.Equal(50, ScoreHandler.instance.specialPoints);
        Assert.Equal(4, Rows().Count);
        Assert.All(Rows(), r => Assert.True(r.transform.position.y > 0));
        Assert.Null(Find("OneMoreChance"));
        Assert.Equal(GameManager.GameState.game, GameManager.instance.gameState);
    }

    [Fact]
    public void GiveUpEndsTheGameAndPlayAgainStartsNew()
    {
        BrickReachesBottom(0);
        Assert.True(Engine.Press("GiveUpButton"));
        Assert.NotNull(Find("GameOver"));
        Assert.Null(Find("OneMoreChance"));
        Assert.False(File.Exists(SavePath));
        AnalyticsEvent scoreEvent = Analytics.events.Last();
        Assert.Equal("score_10000", scoreEvent.name);
        Assert.Equal(new Dictionary<string, string> { ["0"] = "6" }, scoreEvent.attributes);
        Assert.Equal(new long[] { 6 }, Engine.reportedScores);
        Assert.True(Engine.Press("PlayAgainButton"));
        Assert.Null(Find("GameOver"));
        Assert.Equal(GameManager.GameState.game, GameManager.instance.gameState);
        Assert.True(Engine.RunUntil(() => Rows().Count == 1, 1));
        Assert.Equal(1, ScoreHandler.instance.score);
    }

    static void FinalGameOver()
    {
        BrickReachesBottom(0);
        Assert.True(Engine.Press("GiveUpButton"));
    }

    [Fact]
    public void ShareButtonSharesAScreenshotATenthOfASecondLater()
    {
        FinalGameOver();
        ShareSDK share = BusinessManager.instance.GetComponent<ShareSDK>();
        string path = Path.Combine(Engine.persistentDataPath, "temp_screen_shot.png");
        Assert.True(Engine.Press("ShareButton"));
        Assert.True(File.Exists(path));
        Engine.Run(0.05f);
        Assert.Empty(share.requests);
        Engine.Run(0.1f);
        var request = Assert.Single(share.requests);
        Assert.Equal(path, request.content.imagePath);
        Assert.Equal((int)ContentType.Image, request.content.shareType);
        Assert.Equal(PlatformType.WeChat, request.platforms[0]);
        Assert.Contains("share result :", Engine.log);
    }

    [Fact]
    public void HomeButtonGoesBackToTheMenu()
    {
        FinalGameOver();
        Assert.True(Engine.Press("HomeButton"));
        Assert.Null(Find("GameOver"));
        Assert.Null(Find("InGame"));
        Assert.NotNull(Find("MainMenu"));
        Assert.Equal(GameManager.GameState.menu, GameManager.instance.gameState);
        Play();
        Assert.NotNull(Find("InGame"));
        Assert.Equal(GameManager.GameState.game, GameManager.instance.gameState);
        Assert.Equal(1, ScoreHandler.instance.score);
    }

    [Fact]
    public void GetCoinButtonPaysFiftyForAWatchedVideoOnly()
    {
        FinalGameOver();
        Assert.True(Engine.Press("GetCoinButton"));
        Assert.DoesNotContain("ShowVideoAd()", Engine.androidCalls);
        Engine.SendMessage("BusinessManager", "VideoInitSucc", "1");
        Assert.True(Engine.Press("GetCoinButton"));
        Assert.Equal("ShowVideoAd()", Engine.androidCalls.Last());
        Engine.SendMessage("BusinessManager", "OnVideoAdCallBack", "0");
        Assert.Equal(100, ScoreHandler.instance.specialPoints);
        Assert.Null(Find("GetMoney"));
        Assert.True(Engine.Press("GetCoinButton"));
        Engine.SendMessage("BusinessManager", "OnVideoAdCallBack", "1");
        Assert.Equal(150, ScoreHandler.instance.specialPoints);
        Assert.Equal("50", Find("PauseText").GetComponent<Text>().text);
    }

    [Fact]
    public void ThirdGameOverIsFinalEvenViaRevive()
    {
        BrickReachesBottom(2);
        ScoreHandler.instance.increaseSpecialPoints(100);
        Assert.True(Engine.Press("ReviveButton"));
        Assert.NotNull(Find("GameOver"));
        Assert.Equal(200, ScoreHandler.instance.specialPoints);
        Assert.False(File.Exists(SavePath));
    }

    [Fact]
    public void ReviveWithoutEnoughCoinsChangesNothing()
    {
        BrickReachesBottom(0);
        ScoreHandler.instance.increaseSpecialPoints(-60);
        for (int i = 0; i < 3; i++) Assert.True(Engine.Press("ReviveButton"));
        Assert.NotNull(Find("OneMoreChance"));
        Assert.Null(Find("GameOver"));
        Assert.Equal(0, GameManager.instance.gameOverCount);
        Assert.Equal(40, ScoreHandler.instance.specialPoints);
    }

    [Fact]
    public void ReviveWithFewerThanFourRowsClearsThemAll()
    {
        SaveEdited(j => j["rows"][0]["index"] = 7, 5, 1, "9");
        ToGameOver();
        Assert.Equal(2, Rows().Count);
        Assert.True(Engine.Press("ReviveButton"));
        Assert.Empty(Rows());
        Assert.Equal(50, ScoreHandler.instance.specialPoints);
        Assert.Equal(GameManager.GameState.game, GameManager.instance.gameState);
    }

    static string State()
    {
        IEnumerable<string> objects = Rows().SelectMany(r => r.rowObjects).Select(o =>
            $"{o.objectType}{(o.GetComponent<BoxCollider2D>() == null ? "h" : "")}{(o.brickComponent == null ? "" : o.brickComponent.life)}@{o.transform.position.x:F2},{o.transform.position.y:F2}");
        return $"{ScoreHandler.instance.score} {ShootHandler.instance.ammos} {Pointer.instance.transform.position.x:F2} " + string.Join(" ", objects.OrderBy(s => s));
    }

    [Fact]
    public void ContinuingRestoresTheSavedTurn()
    {
        UnityEngine.Random.InitState(3);
        Play();
        Volley(-2f, 0);
        Engine.Run(1);
        string saved = State();
        Assert.NotEqual(0, Pointer.instance.transform.position.x);
        Engine.LoadScene("Main");
        Engine.Frame();
        Play();
        Assert.Equal(saved, State());
    }

    [Fact]
    public void FirstLaunchGiftIsGivenOnce()
    {
        Assert.Equal(100, ScoreHandler.instance.specialPoints);
        Engine.LoadScene("Main");
        Engine.Frame();
        Assert.Equal(100, ScoreHandler.instance.specialPoints);
    }

    [Fact]
    public void BackKeyQuitsTheApp()
    {
        Engine.Key(KeyCode.Escape);
        Engine.Frame();
        Assert.Contains("AppQuit()", Engine.androidCalls);
    }

    static IEnumerable<string> LanguageArt()
    {
        LanguageManager lm = Find("LanguageManager").GetComponent<LanguageManager>();
        return typeof(LanguageManager).GetFields().Where(f => f.FieldType == typeof(GameObject))
            .Select(f => (GameObject)f.GetValue(lm)).Where(g => g != null)
            .Select(g => g.GetComponent<Image>().sprite.name.Substring(0, 2))
            .Concat(new[] { lm.shareUIScoreText.text, lm.shareUIMaxScoreText.text, lm.shareUIQRCodeText.text }).Distinct();
    }

    [Fact]
    public void LanguagePicksChineseOrEnglishArtAndTexts()
    {
        SystemLanguage device = Engine.systemLanguage;
        void Load(SystemLanguage language) { Engine.systemLanguage = language; Engine.LoadScene("Main"); Engine.Frame(); Engine.systemLanguage = device; }
        Load(SystemLanguage.English);
        Assert.Equal(new[] { "EN", "Score" }, LanguageArt());
        Load(SystemLanguage.ChineseSimplified);
        Assert.Equal(new[] { "CN", "分数" }, LanguageArt());
    }

    [Fact]
    public void GetMoneyDialogShowsAmountAndLoadsVideo()
    {
        GUIManager.instance.ShowGetMoneyGUI(400);
        Assert.NotNull(Find("GetMoney"));
        Assert.Equal("400", Find("PauseText").GetComponent<Text>().text);
        Assert.Contains("InitVideoAd()", Engine.androidCalls);
        Assert.True(Engine.Press("OkButton"));
        Assert.Null(Find("GetMoney"));
    }

    [Fact]
    public void HitEffectsAndPopupsGoAfterTheirTime()
    {
        UnityEngine.Random.InitState(1);
        SaveEdited(j => j["point_x"] = CellX(1), 5, 1, ".O....", "1H....", ".C....", ".P....");
        Play();
        SpriteRenderer laser = Rows()[1].rowObjects.Single(o => o.objectType == RowObject.ObjectType.HORIZONTALBONUS).GetComponent<LaserEffect>().laserSprite;
        Fire(CellX(1), 0);
        var seen = new Dictionary<string, List<float>> { ["Laser"] = new(), ["hitParticle(Clone)"] = new(), ["BallPlus1(Clone)"] = new(), ["CoinPlus1(Clone)"] = new() };
        for (int i = 0; i < 150; i++)
        {
            Engine.Frame();
            foreach (var s in seen) if (s.Key == "Laser" ? laser.enabled : Find(s.Key) != null) s.Value.Add(Time.time);
        }
        Assert.InRange(seen["Laser"].Count, 1, 12);
        Assert.False(laser.enabled);
        Assert.InRange(seen["hitParticle(Clone)"].Last() - seen["hitParticle(Clone)"].First(), 0.45f, 0.5f);
        Assert.InRange(seen["BallPlus1(Clone)"].Last() - seen["BallPlus1(Clone)"].First(), 0.95f, 1f);
        Assert.InRange(seen["CoinPlus1(Clone)"].Last() - seen["CoinPlus1(Clone)"].First(), 0.95f, 1f);
        Assert.Null(Find("hitParticle(Clone)"));
        foreach (string sound in new[] { "PlusOneAudio", "CoinAudio", "LaserAudio", "BounceAudio" })
            Assert.Contains(sound, Engine.sounds);
    }

    [Fact]
    public void ScreenEffectsPulseBlinkWhitenAndDrawNothing()
    {
        UnityEngine.Random.InitState(1);
        Play();
        CanvasRenderer tutorial = Find("TutorialImage").GetComponent<CanvasRenderer>();
        float shown = tutorial.GetAlpha();
        Engine.Run(0.5f);
        float hidden = tutorial.GetAlpha();
        Engine.Run(0.6f);
        Assert.Equal(new[] { 1f, 0f, 1f }, new[] { shown, hidden, tutorial.GetAlpha() });
        Transform circle = Find("Circle").transform;
        var sizes = new List<float>();
        for (int i = 0; i < 60; i++) { Engine.Frame(); sizes.Add(circle.localScale.x); }
        Assert.InRange(sizes.Min(), 0.58f, 0.62f);
        Assert.InRange(sizes.Max(), 0.83f, 0.87f);
        Color32[] shadow = Find("Shadow").GetComponent<SpriteRenderer>().sprite.texture.shownPixels;
        Assert.All(shadow, p => Assert.Equal((255, 255, 255, 255), (p.r, p.g, p.b, p.a)));
        Assert.Equal(0, Graphic.VertexCountOf(Find("InGame").GetComponent<NonDrawingGraphic>()));
        Assert.True(Graphic.VertexCountOf(Find("PauseButton").GetComponent<Image>()) > 0);
    }

    static string SavedRows()
    {
        JsonNode save = JsonNode.Parse(File.ReadAllText(SavePath));
        return save["score"] + " " + save["balls"] + " " + string.Join(";", save["rows"].AsArray().Select(r => r["index"] + ":" +
            string.Join(",", r["objs"].AsArray().Select(o => $"{o["object_type"]}@{(double)o["x"]:F2}/{o["life"]}/{o["half"]}"))));
    }

    [Fact]
    public void EveryRowObjectTypeSurvivesLoadAndSave()
    {
        SaveLayout(12, 4, "9h5PC.", "HVO.h3");
        string layout = SavedRows();
        Play();
        GameManager.instance.SaveGame();
        Assert.Equal(layout, SavedRows());
        Assert.Equal(2, Rows().SelectMany(r => r.rowObjects).Count(o => o.brickComponent != null && o.GetComponent<BoxCollider2D>() == null));
    }

    [Fact]
    public void RebirthCostRisesAndThirdGameOverIsDead()
    {
        GameManager game = GameManager.instance;
        var turns = Enumerable.Range(0, 3).Select(_ => (game.GetRebirthMoney(), game.IsGameDead())).ToList();
        Assert.Equal(new[] { (50, false), (100, false), (150, true) }, turns);
        Assert.Equal(-1, game.GetRebirthMoney());
    }
}
