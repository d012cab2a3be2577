/*
 * Tests the services around the game and three other scenes. ServicesTests drives the Main scene:
 * a rating that pays coins, switches read from a local game-parameter HTTP server, online
 * parameters that set ad switches and spawn odds before Login, banner retries, interstitial and
 * video replies, analytics events and store rating. Calls toward the native side show up in
 * Engine.androidCalls or zyTools.calls. Replies are injected with Engine.SendMessage by object
 * name and method name. ZYSDKExampleTests, ZYAdAggregateExampleTests and EntryTests each pass a
 * scene name to the GameTest base. The Entry tests also check BusinessManager before it is set up,
 * and the Encrypter helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Kind = RowsGenerator.RowObjectType;

public class ServicesTests : GameTest
{
    // Frames with real time between them, for the game server's HTTP answer.
    static bool WaitReal(Func<bool> condition)
    {
        // Runs up to 250 rounds of a 20 ms sleep and one frame, about 5 s of wall time, so a real
        // HTTP reply can arrive. The condition is checked once more at the end.
        for (int i = 0; i < 250 && !condition(); i++) { Thread.Sleep(20); Engine.Frame(); }
        return condition();
    }

    static int Count(List<string> calls, string call) { return calls.Count(c => c == call); }

    // Each seeded draw must land in the band the thresholds give it.
    static void AssertOdds(int bounce, int coin, int horizontal, int half, int empty, int brick)
    {
        // The six values are inclusive upper ends of bands, checked from the top. With 0, 2, 6,
        // 10, 17, 55, a draw of 0 is empty, 1-2 bounce, 3-6 coin, 7-10 laser, 11-17 half brick,
        // 18-55 empty and 56-99 brick. Each seed's draw is made again for the generator after
        // reseeding.
        for (int seed = 0; seed < 400; seed++)
        {
            UnityEngine.Random.InitState(seed);
            int v = UnityEngine.Random.Range(0, 100);
            UnityEngine.Random.InitState(seed);
            Kind t = RowsGenerator.instance.GetObjectTypeToSpawn();
            // In the laser band the direction comes from a later draw. A vertical result is
            // therefore accepted there, and any other result is expected to be horizontal.
            Kind want = v > brick ? Kind.brick : v > empty ? Kind.empty : v > half ? Kind.halfBrick
                : v > horizontal ? (t == Kind.verticalBonus ? t : Kind.horizontalBouns)
                : v > coin ? Kind.coinBonus : v > bounce ? Kind.bounceBonus : Kind.empty;
            Assert.True(want == t, "draw " + v + " gave " + t + ", expected " + want);
        }
    }

    static void ReloadWithDefaults()
    {
        // Sets the three ad switches to 0 and the interval to 30. It then resets the private
        // static zytoolsHasGetParamBack to false before reloading Main, so each test starts from
        // the same values.
        BusinessManager.BANNER = BusinessManager.INTERSTITIAL = BusinessManager.VIDEO = "0";
        BusinessManager.TIME_INTERVAL = "30";
        typeof(BusinessManager).GetField("zytoolsHasGetParamBack", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Engine.LoadScene("Main");
    }

    [Fact]
    public void RatingForCoinsPaysOnceAfterTenSeconds()
    {
        // Waits in real time until the game server's reply turns net comments on.
        Assert.True(WaitReal(() => CommentManager.instance.isNetComment));
        CommentManager cm = CommentManager.instance;
        List<string> calls = BusinessManager.zyTools.calls;
        int coins = ScoreHandler.instance.specialPoints;
        GameObject getMoney = GUIManager.instance.getMoneyGUI.gameObject;

        // With net comments off the rate button does nothing; with them on it calls RateWithTip
        // once.
        cm.isNetComment = false;
        Assert.True(Engine.Press("RateButton"));
        Assert.DoesNotContain("RateWithTip", calls);
        cm.isNetComment = true;
        Assert.True(Engine.Press("RateButton"));
        Assert.Equal(1, Count(calls, "RateWithTip"));

        // Coming back to the app right after rating pays nothing and shows no popup.
        Engine.Focus(true);
        Assert.Equal(coins, ScoreHandler.instance.specialPoints);
        Assert.False(getMoney.activeSelf);

        // Moves the private rating time 11 s into the past. It is stored as a DateTime string.
        typeof(CommentManager).GetField("commentTime", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(cm, DateTime.Now.AddSeconds(-11).ToString());
        // Even then, focus pays only while net comments are on.
        cm.isNetComment = false;
        Engine.Focus(true);
        Assert.Equal(coins, ScoreHandler.instance.specialPoints);
        cm.isNetComment = true;
        Engine.Focus(true);
        // The payment is 400 coins. playerComment becomes 2 in memory and in PlayerPrefs, and the
        // popup shows 400. A further focus pays nothing more.
        Assert.Equal(coins + 400, ScoreHandler.instance.specialPoints);
        Assert.Equal(2, ScoreHandler.instance.playerComment);
        Assert.Equal(2, PlayerPrefs.GetInt("playerComment"));
        Assert.True(getMoney.activeSelf);
        Assert.Equal("400", getMoney.transform.Find("PauseText").GetComponent<Text>().text);
        Engine.Focus(true);
        Assert.Equal(coins + 400, ScoreHandler.instance.specialPoints);
    }

    [Fact]
    public void RemoteSwitchesComeFromTheGameServer()
    {
        // Both switches start on, from the default server's reply.
        Assert.True(WaitReal(() => CommentManager.instance.isNetComment && CommentManager.instance.isBugOpen));

        string data = Path.Combine(Engine.persistentDataPath, "gameParamOff.json");
        // A local server answers with irate and bug both set to 0.
        File.WriteAllText(data, "{\"dataList\":[{\"name\":\"irate\",\"value\":\"0\"},{\"name\":\"bug\",\"value\":\"0\"}]}");
        GameParamServer off = new GameParamServer(data);
        off.Start();
        string url = Scenes.gameParamUrl;
        try
        {
            Scenes.gameParamUrl = off.GameParamUrl("YOUR_APP_ID");
            Engine.LoadScene("Main");
            Engine.Frame();
            CommentManager cm = CommentManager.instance;
            // Both flags are forced on after the load, so the test sees the reply turn them off;
            // the "can not comment" log line marks that moment.
            cm.isNetComment = cm.isBugOpen = true;
            Assert.True(WaitReal(() => Engine.log.Contains("can not comment")));
            Assert.False(cm.isNetComment);
            Assert.False(cm.isBugOpen);
        }
        finally { Scenes.gameParamUrl = url; off.Stop(); }
    }

    [Fact]
    public void OnlineParametersSetOddsAndAdSwitchesBeforeLogin()
    {
        ReloadWithDefaults();
        // Set before the parameters arrive. Afterwards all three ad switches read 1 and the
        // interval reads 30.
        BusinessManager.TIME_INTERVAL = "x";
        Engine.Run(0.2f);
        Assert.Equal(new[] { "1", "1", "1", "30" }, new[] { BusinessManager.BANNER, BusinessManager.INTERSTITIAL, BusinessManager.VIDEO, BusinessManager.TIME_INTERVAL });
        // Online odds: 0-1 empty, 2-4 bounce, 5-8 coin, 9-12 laser, 13-20 half brick, 21-50 empty,
        // 51-99 brick.
        AssertOdds(1, 4, 8, 12, 20, 50);
        Assert.Equal(1, Count(Engine.androidCalls, "Login()"));
        int back = Engine.log.FindIndex(l => l.StartsWith("ZYToolsOnGetParamBack"));
        // The parameter callback must be logged, at an index no later than the Login line.
        Assert.InRange(back, 0, Engine.log.FindIndex(l => l.EndsWith(".Login()")));
    }

    [Fact]
    public void UnreadableParametersKeepDefaultsAndStillLogin()
    {
        string path = ZYTools.paramsPath;
        try
        {
            // Points at a params file that does not exist. The path is restored in finally.
            ZYTools.paramsPath = Path.Combine(Engine.persistentDataPath, "missing.json");
            ReloadWithDefaults();
            Engine.Run(0.2f);
        }
        finally { ZYTools.paramsPath = path; }
        // Nothing is applied: the switches keep the values ReloadWithDefaults set, the odds stay
        // at the defaults, and Login still happens once.
        Assert.Equal(new[] { "0", "0", "0", "30" }, new[] { BusinessManager.BANNER, BusinessManager.INTERSTITIAL, BusinessManager.VIDEO, BusinessManager.TIME_INTERVAL });
        AssertOdds(0, 2, 6, 10, 17, 55);
        Assert.Equal(1, Count(Engine.androidCalls, "Login()"));
    }

    [Fact]
    public void BannerRetriesInGameUntilNativeSaysShown()
    {
        BusinessManager.BANNER = "1";
        // 21 s on the menu shows no banner; the retries run only in a game.
        Engine.Run(21);
        Assert.DoesNotContain("ShowBannerAd()", Engine.androidCalls);
        Play();
        // Entering a game shows the banner at once, then again every 20 s until the native side
        // sends BannerSuccessShow with 1. After that, 21 s bring no new call.
        Assert.Equal(1, Count(Engine.androidCalls, "ShowBannerAd()"));
        Engine.Run(20);
        Assert.Equal(2, Count(Engine.androidCalls, "ShowBannerAd()"));
        Engine.Run(20);
        Assert.Equal(3, Count(Engine.androidCalls, "ShowBannerAd()"));
        Assert.True(Engine.SendMessage("BusinessManager", "BannerSuccessShow", "1"));
        Engine.Run(21);
        Assert.Equal(3, Count(Engine.androidCalls, "ShowBannerAd()"));

        // HideBanner destroys the native banner. With BANNER at 0, ShowBanner and HideBanner make
        // no native call.
        BusinessManager.HideBanner();
        Assert.Equal(1, Count(Engine.androidCalls, "DestroyBannerAd()"));
        BusinessManager.BANNER = "0";
        BusinessManager.ShowBanner();
        BusinessManager.HideBanner();
        Assert.Equal(3, Count(Engine.androidCalls, "ShowBannerAd()"));
        Assert.Equal(1, Count(Engine.androidCalls, "DestroyBannerAd()"));
    }

    [Fact]
    public void InterstitialAndVideoAnswerThroughTheBridge()
    {
        BusinessManager bm = BusinessManager.instance;
        var results = new List<bool>();
        BusinessManager.INTERSTITIAL = "1";
        // The callback waits for the native reply. In-game requests pass 1; the resume
        // interstitial below passes 0.
        bm.Call_ShowInterstitialAd(r => results.Add(r));
        Assert.Equal("ShowInterstitialAd(1)", Engine.androidCalls.Last());
        Assert.Empty(results);
        // Time is stopped here to show that the reply sets timeScale back to 1.
        Time.timeScale = 0;
        Assert.True(Engine.SendMessage("BusinessManager", "OnInterstitialAdClick", "1"));
        // A second reply for the same ad adds nothing: each request is answered once.
        Engine.SendMessage("BusinessManager", "OnInterstitialAdClick", "1");
        Assert.Equal(new[] { true }, results);
        Assert.Equal(1, Time.timeScale);
        bm.Call_ShowInterstitialAd(r => results.Add(r));
        // A reply of 0 reports false.
        Engine.SendMessage("BusinessManager", "OnInterstitialAdClick", "0");
        Assert.Equal(new[] { true, false }, results);

        BusinessManager.INTERSTITIAL = "0";
        int calls = Engine.androidCalls.Count;
        // With the switch off, the callback gets false at once and no native call is made.
        bm.Call_ShowInterstitialAd(r => results.Add(r));
        Assert.Equal(new[] { true, false, false }, results);
        Assert.Equal(calls, Engine.androidCalls.Count);

        // The home interstitial: only a resume that follows a pause shows it.
        BusinessManager.INTERSTITIAL = "1";
        Engine.Pause(false);
        Engine.Pause(true);
        Assert.Equal(calls, Engine.androidCalls.Count);
        Engine.Pause(false);
        Assert.Equal("ShowInterstitialAd(0)", Engine.androidCalls.Last());

        BusinessManager.VIDEO = "1";
        results.Clear();
        // Before VideoInitSucc, the video request answers false at once, without a native call.
        bm.Call_ShowVideoAd(r => results.Add(r));
        Assert.Equal(new[] { false }, results);
        Assert.DoesNotContain("ShowVideoAd()", Engine.androidCalls);
        Assert.True(Engine.SendMessage("BusinessManager", "VideoInitSucc", "1"));
        // After init, the request goes to the native side and waits. OnVideoAdCallBack with 1 then
        // answers true.
        bm.Call_ShowVideoAd(r => results.Add(r));
        Assert.Equal("ShowVideoAd()", Engine.androidCalls.Last());
        Assert.Single(results);
        Engine.SendMessage("BusinessManager", "OnVideoAdCallBack", "1");
        Assert.Equal(new[] { false, true }, results);
    }

    [Fact]
    public void AnalyticsEventsReachUmeng()
    {
        int before = Umeng.Analytics.events.Count;
        Play();
        // Play sends ball_using first, naming DefaultBall.
        var e = Umeng.Analytics.events[before];
        Assert.Equal("ball_using", e.name);
        Assert.Equal("DefaultBall", e.attributes["name"]);
        // The three SendEvent forms log a bare event, an event with a label, and an event with a
        // value and no attributes.
        BusinessManager.SendEvent("plain");
        BusinessManager.SendEvent("labelled", "L");
        BusinessManager.SendEvent("valued", 7);
        var last = Umeng.Analytics.events.Skip(before + 1).ToList();
        Assert.Equal(new[] { "plain", "labelled", "valued" }, last.Select(x => x.name));
        Assert.Equal("L", last[1].label);
        Assert.Equal(7, last[2].value);
        Assert.Empty(last[2].attributes);
        // Creating and destroying a copy of the BusinessManager object, then letting a frame pass,
        // must not stop events from the remaining one.
        GameObject.Destroy(GameObject.Instantiate(BusinessManager.instance.gameObject));
        Engine.Frame();
        BusinessManager.SendEvent("after a copy is gone");
        Assert.Equal("after a copy is gone", Umeng.Analytics.events.Last().name);
    }

    [Fact]
    public void StoreRatingReachesStoreAndZYTools()
    {
        // rateGame opens exactly one store URL.
        RateManager.instance.rateGame();
        Assert.Equal(new[] { "market://details?id=com.example.bricks" }, Engine.openedUrls);
        // The two rate calls reach zyTools in call order.
        BusinessManager.RateWithTip();
        BusinessManager.RateWithUrl();
        Assert.Equal(new[] { "RateWithTip", "RateWithUrl" }, BusinessManager.zyTools.calls.Where(c => c.StartsWith("Rate")));
    }
}

public class ZYSDKExampleTests : GameTest
{
    public ZYSDKExampleTests() : base("ZYSDKExample") { }

    /// <summary>
    /// Looked up on each use, so these properties follow scene reloads.
    /// </summary>
    static ZYSDKExample Example { get { return GameObject.Find("Canvas").GetComponent<ZYSDKExample>(); } }
    static List<string> Calls { get { return GameObject.Find("Canvas").GetComponent<ZYTools>().calls; } }

    [Fact]
    public void ParametersArriveAndTestButtonsReachZYTools()
    {
        // Reset before loading. One frame after the load, the parameters switch both to 1 and
        // Login is called.
        ZYSDKExample.ad_banner = ZYSDKExample.ad_interstitial = "0";
        Engine.LoadScene("ZYSDKExample");
        Assert.Equal("0", ZYSDKExample.ad_banner);
        Engine.Frame();
        Assert.Equal("1", ZYSDKExample.ad_banner);
        Assert.Equal("1", ZYSDKExample.ad_interstitial);
        Assert.Contains("Login()", Engine.androidCalls);
        // Each button press reaches zyTools. Skip(2) passes over the two calls already logged
        // before the presses.
        foreach (string b in new[] { "ShowBigPic", "ShowTriangleAd", "HideTriangleAd", "ShowCircleAd", "HideCircleAd", "ReviewPort" })
            Assert.True(Engine.Press(b + "Button"));
        // Button names and call names differ: ShowTriangleAd calls ShowAdTriangle, ShowCircleAd
        // calls ShowAdCircle, and the hide buttons follow the same pattern.
        Assert.Equal(new[] { "ShowBigPic", "ShowAdTriangle", "HideAdTriangle", "ShowAdCircle", "HideAdCircle", "ReviewPort" }, Calls.Skip(2));
    }

    [Fact]
    public void RateButtonShowsEveryThirdClickAfterThirtyMinutes()
    {
        // Within the first 30 minutes a press only counts, storing RateNum 1.
        Assert.True(Engine.Press("RateButton"));
        Assert.DoesNotContain("RateWithTip", Calls);
        Assert.Equal(1, PlayerPrefs.GetInt("RateNum"));

        // The first start is moved 31 minutes back. After a reload the count goes on, and the
        // press that takes RateNum to 4 shows the rating once.
        PlayerPrefs.SetString("FirstStartTime", DateTime.Now.AddMinutes(-31).ToString());
        PlayerPrefs.Save();
        Engine.LoadScene("ZYSDKExample");
        Engine.Frame();
        Engine.Press("RateButton");
        Engine.Press("RateButton");
        Assert.DoesNotContain("RateWithTip", Calls);
        Engine.Press("RateButton");
        Assert.Single(Calls, "RateWithTip");
        Assert.Equal(4, PlayerPrefs.GetInt("RateNum"));
    }

    [Fact]
    public void InterstitialLoadLoopStopsWhileAdShows()
    {
        var results = new List<bool>();
        ZYSDKExample.ad_interstitial = "1";
        ZYSDKExample.ifshowad = false;
        ZYSDKExample._OnAdFinished = r => results.Add(r);
        // Counts InitInterstitialAd calls so far; the loop adds one about every 5 s.
        Func<int> loads = () => Engine.androidCalls.Count(c => c == "InitInterstitialAd()");
        int n = loads();
        Engine.Run(5.1f);
        Assert.Equal(n + 1, loads());
        try
        {
            // Without a network no load happens. Reachability is restored in finally.
            Engine.internetReachability = NetworkReachability.NotReachable;
            Engine.Run(5.1f);
            Assert.Equal(n + 1, loads());
        }
        finally { Engine.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }

        // IfShowAd with 1 marks an ad as showing and halts loading. CallADClick clears the mark,
        // loading resumes within 0.1 s, and its 1 or 0 reaches _OnAdFinished as true or false.
        Assert.True(Engine.SendMessage("Canvas", "IfShowAd", "1"));
        Engine.Run(6);
        Assert.Equal(n + 1, loads());
        Engine.SendMessage("Canvas", "CallADClick", "1");
        Assert.False(ZYSDKExample.ifshowad);
        Engine.Run(0.1f);
        Assert.Equal(n + 2, loads());
        Engine.SendMessage("Canvas", "CallADClick", "0");
        Assert.Equal(new[] { true, false }, results);

        // With the interstitial switch off, IfShowAd does not mark an ad as showing.
        ZYSDKExample.ad_interstitial = "0";
        Engine.SendMessage("Canvas", "IfShowAd", "1");
        Assert.False(ZYSDKExample.ifshowad);
    }

    [Fact]
    public void TdoaAndRateNumRules()
    {
        ZYSDKExample ex = Example;
        // The gap is 2 days, 3 hours and 30.9 minutes. That gives 2 whole days, 51 hours, and
        // 2·1440 + 180 + 30 = 3090 minutes, with the fraction dropped.
        DateTime a = new DateTime(2020, 1, 1), b = a.AddDays(2).AddHours(3).AddMinutes(30.9);
        Assert.Equal(new[] { 2, 51, 3090 }, new[] { ex.TDOA(a, b, ZYSDKExample._time.days), ex.TDOA(a, b, ZYSDKExample._time.housrs), ex.TDOA(a, b, ZYSDKExample._time.minutes) });
        // Argument order does not matter, and an undefined unit gives -1.
        Assert.Equal(3090, ex.TDOA(b, a, ZYSDKExample._time.minutes));
        Assert.Equal(-1, ex.TDOA(a, b, (ZYSDKExample._time)3));

        // Once RateNum is -1, setting 5 is ignored. The rate button then neither rates nor changes
        // the stored -1.
        ex.RateNum = -1;
        ex.RateNum = 5;
        Assert.Equal(-1, ex.RateNum);
        Engine.Press("RateButton");
        Assert.DoesNotContain("RateWithTip", Calls);
        Assert.Equal(-1, PlayerPrefs.GetInt("RateNum"));
    }
}

public class ZYAdAggregateExampleTests : GameTest
{
    public ZYAdAggregateExampleTests() : base("ZYAdAggregateExample") { }

    [Fact]
    public void ButtonsFollowAdsAndShowsUpdateStatus()
    {
        Engine.LoadScene("ZYAdAggregateExample");
        ZYAdAggregateExample ex = GameObject.Find("Canvas").GetComponent<ZYAdAggregateExample>();
        Button[] buttons = { ex.showBannerButton, ex.hideBannerButton, ex.showInterstitialButton, ex.showVideoButton };
        // Every button stays disabled until the aggregate config arrives on the first frame.
        Assert.All(buttons, b => Assert.False(b.interactable));
        Engine.Frame();
        Assert.All(buttons, b => Assert.True(b.interactable));
        Assert.Equal("聚合配置获取成功", ex.outputText.text);

        Assert.True(Engine.Press("ShowBannerButton"));
        Assert.Equal("banner广告展示完成", ex.outputText.text);
        // After showing, the banner button stays usable while the interstitial and video buttons
        // are disabled. Pressing the disabled video button reports false.
        Assert.True(ex.showBannerButton.interactable);
        Assert.True(Engine.Press("ShowInterstitialButton"));
        Assert.Equal("插屏广告展示完成", ex.outputText.text);
        Assert.False(ex.showInterstitialButton.interactable);
        Assert.True(Engine.Press("ShowVideoButton"));
        Assert.Equal("视频广告展示完成", ex.outputText.text);
        Assert.False(ex.showVideoButton.interactable);
        Assert.False(Engine.Press("ShowVideoButton"));
    }
}

public class EntryTests : GameTest
{
    public EntryTests() : base("Entry") { }

    [Fact]
    public void EachButtonAsksForItsScene()
    {
        // Button y positions are measured from the top. 1280 - y turns them into screen y, which
        // counts from the bottom.
        foreach (float y in new[] { 150f, 350f, 550f, 700f })
        {
            Engine.Touch("down", 400, 1280 - y);
            Engine.Frame();
            Engine.Touch("up", 400, 1280 - y);
            Engine.Frame();
        }
        // Each press asks for one scene, and three of the four requests log a scene error.
        Assert.Equal(new[] { "Entry", "AnalyticsEntry", "PushDemo", "SocialDemo" }, Engine.requestedScenes);
        Assert.Equal(3, Engine.log.Count(l => l.StartsWith("Error: Scene")));
    }

    [Fact]
    public void BusinessManagerBeforeInitAnswersOff()
    {
        int events = Umeng.Analytics.events.Count;
        // Before BusinessManager is set up, parameters read as 0 and events are dropped.
        Assert.Equal("0", BusinessManager.GetParamOf("banner"));
        BusinessManager.SendEvent("early");
        BusinessManager.SendEvent("early", "L");
        Assert.Equal(events, Umeng.Analytics.events.Count);
    }

    [Fact]
    public void EncrypterRoundTripAndMd5()
    {
        // The known MD5 hex digest of "abc".
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Encrypter.GetMd5("abc"));
        string text = "{\"score\":12,\"名\":\"砖\"}";
        string sealedText = Encrypter.Encrypt(text);
        // A round trip must restore JSON that holds non-ASCII text. A five-byte input encrypts to
        // 24 characters.
        Assert.NotEqual(text, sealedText);
        Assert.Equal(24, Encrypter.Encrypt("hello").Length);
        Assert.Equal(text, Encrypter.Decrypt(sealedText));
        // Text that is not Base64 raises FormatException. Valid Base64 that is not a ciphertext
        // raises CryptographicException.
        Assert.ThrowsAny<FormatException>(() => Encrypter.Decrypt("not base64!"));
        Assert.ThrowsAny<System.Security.Cryptography.CryptographicException>(() => Encrypter.Decrypt("AAAA"));
    }
}
