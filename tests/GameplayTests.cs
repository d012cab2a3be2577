/*
 * Plays the Main scene through the test engine and checks the gameplay rules: starting a game,
 * aiming by drag, firing a volley, brick damage, each bonus type, balls coming back, the
 * end-of-turn row step and save, spawn odds and brick colours. Most tests first write a layout
 * with SaveLayout and call Play. Many then fire at a world point and step frames with Engine.Run,
 * or with RunUntil and a time limit. The static helpers read row objects by row and by index from
 * RowsManager. Seeds given to Random.InitState fix the random draws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using Umeng;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;
using T = RowsGenerator.RowObjectType;

public class GameplayTests : GameTest
{
    /// <summary>
    /// World y of row r: the top row sits at 3.5625 - 0.825 = 2.7375 and each later row is 0.825
    /// lower, so row 3 is at 0.2625.
    /// </summary>
    static float RowY(int r) { return 3.5625f - 0.825f * (r + 1); }
    /// <summary>
    /// Index i counts the objects present in a row, not grid columns: in row "33 H 3", index 3 is
    /// the brick in column 5.
    /// </summary>
    static RowObject At(int row, int i) { return RowsManager.instance.rows[row].rowObjects[i]; }
    static Brick B(int row, int i) { return At(row, i).brickComponent; }
    /// <summary>
    /// Returns the last object in Engine.Objects that carries the prefab's "(Clone)" name, or null
    /// when there is none, so a missing effect fails on the member access that follows.
    /// </summary>
    static GameObject Clone(string name) { return Engine.Objects.LastOrDefault(o => o.name == name + "(Clone)"); }
    /// <summary>
    /// Compares with Unity's Color equality and puts both colours in the failure message.
    /// </summary>
    static void Same(Color want, Color got) { Assert.True(want == got, want + " != " + got); }
    /// <summary>
    /// Colour for a life fraction t, from the min-life colour (t = 0) to the max-life colour (t =
    /// 1). The expectations below fit t = (life - 1) / score, capped at 1; for example, life 3 at
    /// score 4 gives 0.5.
    /// </summary>
    static Color Life(float t) { return Color.Lerp(ColorsManager.instance.brickColorOnMinLife, ColorsManager.instance.brickColorOnMaxLife, t); }

    [Fact]
    public void NewGameFromMenu()
    {
        // Cleared so that the Single check below sees only the ball_using event sent by this Play.
        Analytics.events.Clear();
        Random.InitState(3);
        Play();
        Assert.Null(GameObject.Find("MainMenu"));
        Assert.NotNull(GameObject.Find("InGame"));
        Assert.Equal(GameManager.GameState.game, GameManager.instance.gameState);
        Assert.Single(RowsManager.instance.rows);
        var bricks = RowsManager.instance.rows[0].rowObjects.Where(o => o.objectType == RowObject.ObjectType.BRICK).ToList();
        Assert.NotEmpty(bricks);
        // A new game starts at score 1, so every brick of the first row starts with life 1.
        Assert.All(bricks, b => Assert.Equal(ScoreHandler.instance.score, b.brickComponent.life));
        Assert.Equal(1, ScoreHandler.instance.score);
        Assert.NotNull(GameObject.Find("Tutorial"));
        Assert.Equal("DefaultBall", Analytics.events.Single(e => e.name == "ball_using").attributes["name"]);

        Assert.True(Engine.Press("TutorialCloseButton"));
        // After the close press, StartGame and one frame must leave no Tutorial object.
        GameManager.instance.StartGame();
        Engine.Frame();
        Assert.Null(GameObject.Find("Tutorial"));
    }

    [Fact]
    public void AimingByUpwardDrag()
    {
        Play();
        // Screen y grows upward, so moving from y 600 to y 300 is a downward drag: no arrow, no
        // touch marker, and releasing it launches nothing.
        Engine.Touch("down", 360, 600); Engine.Frame();
        Engine.Touch("move", 360, 300); Engine.Run(0.2f);
        Assert.False(Arrow.instance.isShowing);
        Assert.Equal(Vector3.zero, TouchPoint.instance.transform.localScale);
        Engine.Touch("up", 360, 300); Engine.Run(0.3f);
        Assert.Equal(0, BallsContainer.instance.childCount());

        Engine.Touch("down", 360, 200); Engine.Frame();
        // This drag is (100, 400) in screen space. Its length is sqrt(170000), about 412.3, so the
        // aim points along (0.243, 0.970).
        Engine.Touch("move", 460, 600); Engine.Run(0.3f);
        Vector3 aim = Pointer.instance.transform.rotation * Vector3.up;
        Assert.Equal(100 / Math.Sqrt(170000), aim.x, 3);
        Assert.Equal(400 / Math.Sqrt(170000), aim.y, 3);
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(460, 600, 0)).x, TouchPoint.instance.transform.position.x, 3);
        Assert.True(new Vector2(0.5f, 0.5f) == (Vector2)TouchPoint.instance.transform.localScale);
        Assert.True(new Vector2(0.5f, 0.5f) == (Vector2)HelpLine.instance.transform.localScale);
        // helpLineColor: alpha 0.5 fades by score 1 of hideHelpLineAfterXScore 50
        Same(new Color(1, 1, 1, 0.5f * 49 / 50), GameObject.Find("HelpLineSprite").GetComponent<SpriteRenderer>().color);
        Assert.True(Arrow.instance.isShowing);
        Assert.True(Arrow.instance.spriteRenderer.enabled);

        Quaternion allowed = Pointer.instance.transform.rotation;
        // A drag of (340, 20) is too flat, so the pointer must keep the last allowed rotation.
        Engine.Touch("move", 700, 220); Engine.Frame();
        Assert.True(allowed == Pointer.instance.transform.rotation);
        // For a rotation about z, the quaternion's z is sin(angle / 2), so z below 0.45 keeps the
        // tilt under about 53 degrees.
        Assert.True(Math.Abs(Pointer.instance.transform.rotation.z) < 0.45f);
    }

    [Fact]
    public void FiringAVolley()
    {
        SaveLayout(5, 3, "6");
        Play();
        // The volley must hold three balls: times gets one timestamp per new ball and the wait
        // stops at three.
        Fire(1, 3.5f);
        var times = new List<float> { Time.time };
        Assert.True(Engine.RunUntil(() =>
        {
            // A new child in BallsContainer marks a launch, and its Time.time is recorded once.
            if (BallsContainer.instance.childCount() > times.Count) times.Add(Time.time);
            return times.Count == 3;
        }, 1));
        // Launches come 0.04 s apart, plus at most one 60 fps frame of lag and a small float
        // tolerance.
        for (int i = 1; i < 3; i++) Assert.InRange(times[i] - times[i - 1], 0.04f, 0.04f + 1 / 60f + 1e-4f);
        Engine.Run(0.1f);
        // (1, 7.35) is the offset from (0, -3.85) to the target (1, 3.5). -3.85 is also the y
        // where returned balls rest in the test below.
        Vector2 dir = new Vector2(1, 7.35f).normalized;
        foreach (Ball ball in BallsContainer.instance.GetComponentsInChildren<Ball>())
            Assert.True(dir == ball.rigidBody.velocity.normalized, ball.rigidBody.velocity.ToString());
        // The main ball stays hidden while the volley is out.
        Assert.False(MainBall.instance.gameObject.activeSelf);
    }

    [Fact]
    public void BricksLoseLifeAndBreak()
    {
        SaveLayout(10, 2, "   2");
        Play();
        Brick brick = B(0, 0);
        // The only brick has life 2 and sits in column 3 of the top row, so this aims straight at
        // it.
        Fire(CellX(3), RowY(0));
        Assert.True(Engine.RunUntil(() => brick.life == 1, 3));
        Assert.Equal("1", brick.lifeText.text);
        Assert.Contains("BrickHitAudio", Engine.sounds);
        // At life 1 the text takes the min-life colour.
        Same(Life(0), brick.lifeText.color);
        // Unity's overloaded == makes a destroyed brick compare equal to null.
        Assert.True(Engine.RunUntil(() => brick == null, 1));
        Assert.Empty(RowsManager.instance.rows.SelectMany(r => r.rowObjects));
        // The hit particle appears at the brick's cell centre.
        Assert.True(new Vector2(CellX(3), RowY(0)) == (Vector2)Clone("hitParticle").transform.position);
    }

    [Fact]
    public void PlusBonusAddsABall()
    {
        SaveLayout(5, 1, "   P", "1");
        Play();
        RowObject plus = At(0, 0);
        Fire(CellX(3), RowY(0));
        // Picking up the plus bonus raises the ammo count from 1 to 2. The BallPlus1 effect is
        // checked one frame later, at the bonus's cell.
        Assert.True(Engine.RunUntil(() => ShootHandler.instance.ammos == 2, 3));
        Engine.Frame();
        Assert.True(new Vector2(CellX(3), RowY(0)) == (Vector2)Clone("BallPlus1").transform.position);
        // The bonus leaves its row's list once it is taken.
        Assert.DoesNotContain(plus, RowsManager.instance.rows.SelectMany(r => r.rowObjects));
        Assert.Contains("PlusOneAudio", Engine.sounds);
    }

    [Fact]
    public void CoinsSingleAndDoubled()
    {
        SaveLayout(5, 1, "   C", "C");
        Play();
        // This baseline makes the checks measure only this game's pickups, which are also written
        // to PlayerPrefs.
        int coins = ScoreHandler.instance.specialPoints;
        Fire(CellX(3), RowY(0));
        Assert.True(Engine.RunUntil(() => ScoreHandler.instance.specialPoints != coins, 3));
        Engine.Frame();
        Assert.Equal(coins + 1, ScoreHandler.instance.specialPoints);
        Assert.Equal("+1", Clone("CoinPlus1").GetComponent<TextMesh>().text);
        Assert.Equal(coins + 1, PlayerPrefs.GetInt("specialPoints", 0));
        // Waits for every ball to come back and for the turn to settle. The next shot then aims at
        // wherever the remaining Coin(Clone) is.
        Assert.True(Engine.RunUntil(() => BallsContainer.instance.childCount() == 0, 60));
        Engine.Run(1.5f);

        // With coin2 set, a pickup pays 2 and shows "+ 2", which brings the total to the baseline
        // plus 3.
        GameObject.Find("DoubleCoin").GetComponent<DoubleCoin>().coin2 = true;
        Vector3 coin = GameObject.Find("Coin(Clone)").transform.position;
        Fire(coin.x, coin.y);
        Assert.True(Engine.RunUntil(() => ScoreHandler.instance.specialPoints != coins + 1, 3));
        Engine.Frame();
        Assert.Equal(coins + 3, ScoreHandler.instance.specialPoints);
        Assert.Equal("+ 2", Clone("CoinPlus1").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void HorizontalLaserDamagesItsRow()
    {
        SaveLayout(10, 1, "33 H 3", "3");
        Play();
        RowObject laser = At(0, 2);
        Fire(CellX(3), RowY(0));
        // Row 0 holds bricks at columns 0, 1 and 5 with the laser at column 3, so indices 0, 1 and
        // 3 are bricks. The laser takes each of them to 2, while row 1's brick keeps 3.
        Assert.True(Engine.RunUntil(() => B(0, 0).life < 3, 3));
        Assert.Equal(new[] { 2, 2, 2, 3 }, new[] { B(0, 0), B(0, 1), B(0, 3), B(1, 0) }.Select(b => b.life));
        SpriteRenderer beam = laser.GetComponent<LaserEffect>().laserSprite;
        Assert.True(beam.enabled);
        // The beam shows briefly, narrower than 12 units, and is off again 0.2 s later.
        Assert.True(beam.transform.localScale.x < 12);
        Engine.Run(0.2f);
        Assert.False(beam.enabled);
        // The laser stays for the rest of the turn. It is gone only after every ball is back and
        // one more second has passed.
        Assert.Contains(laser, RowsManager.instance.rows[0].rowObjects);
        Assert.True(Engine.RunUntil(() => BallsContainer.instance.childCount() == 0, 60));
        Engine.Run(1);
        Assert.True(laser == null);
    }

    [Fact]
    public void VerticalLaserDamagesItsColumnAtExactX()
    {
        SaveLayout(10, 1, "   3", "  33", "   3", "   V");
        Play();
        // Shifting the top brick by 0.001 takes it off the laser's exact x, so it keeps life 3.
        // Row 1's column-2 brick also keeps 3, while the two column-3 bricks drop to 2.
        At(0, 0).transform.position += new Vector3(0.001f, 0, 0);
        Fire(CellX(3), RowY(3));
        Assert.True(Engine.RunUntil(() => B(1, 1).life < 3, 3));
        Assert.Equal(new[] { 3, 3, 2, 2 }, new[] { B(0, 0), B(1, 0), B(1, 1), B(2, 0) }.Select(b => b.life));
        // The vertical laser is kept but marked for removal at the next row step.
        Assert.True(At(3, 0).hasToBeDestroyedAtNextRowMoveDown);
        Assert.Contains("LaserAudio", Engine.sounds);
    }

    [Fact]
    public void BounceBonusRedirectsTheBall()
    {
        // Seed 5 fixes which direction the bonus picks; the check accepts any of the five.
        Random.InitState(5);
        SaveLayout(5, 1, "   O");
        Play();
        RowObject bounce = At(0, 0);
        Fire(CellX(3), RowY(0));
        Assert.True(Engine.RunUntil(() => bounce.hasToBeDestroyedAtNextRowMoveDown, 3));
        Engine.Frame();
        Vector2 v = BallsContainer.instance.GetComponentInChildren<Ball>().rigidBody.velocity.normalized;
        // Velocities are compared after normalizing, so only direction counts: straight up, the
        // two upward diagonals, or almost flat to either side.
        Vector2[] ways = { Vector2.up, new Vector2(1, 1), new Vector2(-1, 1), new Vector2(-1, -0.1f), new Vector2(1, -0.1f) };
        Assert.Contains(ways, w => w.normalized == v);
        Assert.Contains("BounceAudio", Engine.sounds);
        // Like the lasers, the bounce bonus survives until the turn ends.
        Assert.True(bounce != null);
        Assert.True(Engine.RunUntil(() => BallsContainer.instance.childCount() == 0, 60));
        Engine.Run(1);
        Assert.True(bounce == null);
    }

    [Fact]
    public void ReturningBallsMoveTheLaunchPoint()
    {
        SaveLayout(5, 3, "6");
        Play();
        Fire(1, 3.5f);
        var last = new Dictionary<Ball, Vector2>();
        // Records each live ball's last position and returns true once no ball is left in the
        // container.
        bool Track()
        {
            foreach (Ball b in BallsContainer.instance.GetComponentsInChildren<Ball>()) last[b] = b.transform.position;
            return BallsContainer.instance.childCount() == 0;
        }
        // Stops when the first ball reaches the bottom, or when all balls are back if that comes
        // first.
        Assert.True(Engine.RunUntil(() => Track() || BottomBound.instance.firstBallReturnedToPointer, 10));
        // The first returned ball is the one standing still; Single fails if no ball or more than
        // one ball is still.
        Ball first = last.Keys.Single(b => b.rigidBody.velocity == Vector2.zero);
        float x = first.transform.position.x;
        Assert.True(Engine.RunUntil(Track, 10));
        // The launch point moves to the first ball's x, and every other ball was last seen at (x,
        // -3.85).
        Assert.Equal(x, Pointer.instance.transform.position.x);
        Assert.Equal(3, last.Count);
        Assert.All(last.Where(p => p.Key != first), p => Assert.True(new Vector2(x, -3.85f) == p.Value, p.Value.ToString()));
        Assert.True(MainBall.instance.gameObject.activeSelf);
    }

    [Fact]
    public void ATurnStepsRowsDownAndSaves()
    {
        Random.InitState(7);
        SaveLayout(10, 1, "5");
        Play();
        // Seed 7 fixes the new row. The volley at score 10 completes one turn.
        Volley(1, 3.5f);
        Engine.Run(1);
        var rows = RowsManager.instance.rows;
        // After the turn a new row enters at RowY(0) as list index 1, and the old row, index 0,
        // moves down one step to RowY(1).
        Assert.Equal(2, rows.Count);
        Assert.Equal(RowY(1), rows[0].transform.position.y, 4);
        Assert.Equal(RowY(0), rows[1].transform.position.y, 4);
        // The score goes from 10 to 11. New bricks take the score as their life, and the life-5
        // brick shows (5 - 1) / 11 = 4/11.
        Assert.Equal(11, ScoreHandler.instance.score);
        Same(Life(4 / 11f), B(0, 0).spriteRenderer.color);
        Assert.All(rows[1].rowObjects.Where(o => o.brickComponent != null), o => Assert.Equal(11, o.brickComponent.life));
        // The save file is read as plain JSON. rows[0] is the old row, still holding its life-5
        // brick.
        JsonData save = JsonMapper.ToObject(File.ReadAllText(SavePath));
        Assert.Equal(11, (int)save["score"]);
        Assert.Equal(2, save["rows"].Count);
        Assert.Equal(5, (int)save["rows"][0]["objs"][0]["life"]);
    }

    // Each seed's first draw picks the type; the thresholds come from the online parameters (none: defaults).
    static void AssertSpawns(string onlineParams, params (int upTo, T type)[] bands)
    {
        // The old params path is restored in finally, even when the scene load throws, so later
        // tests read their usual file.
        string old = ZYTools.paramsPath, path = Path.Combine(Engine.persistentDataPath, "params.json");
        if (onlineParams != null) File.WriteAllText(path, onlineParams);
        ZYTools.paramsPath = path;
        try { Engine.LoadScene("Main"); Engine.Run(0.1f); }
        finally { ZYTools.paramsPath = old; }
        var seen = new HashSet<int>();
        // 3000 seeds are meant to hit every first draw from 0 to 99, and the count at the end
        // checks this.
        for (int seed = 0; seed < 3000; seed++)
        {
            // The first draw picks the band and the second (0 or 1) picks a horizontal or vertical
            // laser. Bands are inclusive upper bounds, so v = 8 lands in the band ending at 10.
            Random.InitState(seed);
            int v = Random.Range(0, 100);
            bool horizontal = Random.Range(0, 2) == 0;
            seen.Add(v);
            T want = bands.First(b => v <= b.upTo).type;
            if (want == T.horizontalBouns && !horizontal) want = T.verticalBonus;
            // Reseeding gives the generator the same two draws that the expectation used.
            Random.InitState(seed);
            Assert.True(want == RowsGenerator.instance.GetObjectTypeToSpawn(), "draw " + v);
        }
        Assert.Equal(100, seen.Count);
    }

    [Fact]
    public void SpawnThresholds()
    {
        // Defaults: 0 empty, 1-2 bounce, 3-6 coin, 7-10 laser, 11-17 half brick, 18-55 empty,
        // 56-99 brick.
        AssertSpawns(null, (0, T.empty), (2, T.bounceBonus), (6, T.coinBonus), (10, T.horizontalBouns), (17, T.halfBrick), (55, T.empty), (99, T.brick));
        // Missing keys keep their defaults; later checks overwrite earlier ones, so coin above 20 never shows.
        AssertSpawns("{\"PropCoin\":\"30\",\"PropBrick\":\"20\"}", (0, T.empty), (6, T.bounceBonus), (10, T.horizontalBouns), (17, T.halfBrick), (20, T.empty), (99, T.brick));
    }

    [Fact]
    public void BrickColourByLife()
    {
        SaveLayout(4, 1, "9 1 3");
        Play();
        // The score is 4. Life 9 is capped at the max-life colour, life 1 is the min, and life 3
        // gives (3 - 1) / 4 = 0.5.
        Same(Life(1), B(0, 0).spriteRenderer.color);
        Same(Life(0), B(0, 1).spriteRenderer.color);
        Same(Life(0.5f), B(0, 2).spriteRenderer.color);
        Same(Life(0.5f), B(0, 2).lifeText.color);
        // TakeDamage changes the text colour at once (life 2, so t = 0.25), while the sprite
        // colour catches up within 0.2 s.
        B(0, 2).TakeDamage();
        Same(Life(0.25f), B(0, 2).lifeText.color);
        Engine.Run(0.2f);
        Same(Life(0.25f), B(0, 2).spriteRenderer.color);
    }
}
