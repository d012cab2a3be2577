/*
 * Bridges the game to platform services: a ZYTools component for remote parameters, ads and
 * rating, Analytics events, ShareSDK screenshot sharing, and Java methods on the current Android
 * activity. Awake initializes once through the static isInited flag and subscribes callbacks. The
 * parameter callback fills the static BANNER, INTERSTITIAL, VIDEO and TIME_INTERVAL strings, and
 * then Start's coroutine calls Login. Ad requests reach the activity only when their flag is "1".
 * Results come back through public string-argument methods, where "1" means success, and each
 * stored interstitial or video callback is answered once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Umeng;

using System.IO;

using cn.sharesdk.unity3d;

public class BusinessManager : MonoBehaviour {

    public static BusinessManager instance;

    public MainMenuGUI mainMenuGUI;
    public InGameGUI inGameGUI;
    
    private static ShareSDK shareSdk = null;

    private static bool isInited = false;

    private static ZYAdAggregate zyAd;
    
    public static ZYTools zyTools;
    
    private static string bannerZoneName = "banner";
    private static string interstitialZoneName = "插屏";
    private static string videoZoneName = "视频";
    
    /// <summary>
    /// Starts true and is not reassigned in this class, so isReviewStatus reports true once
    /// initialized.
    /// </summary>
    private static bool zyToolsisReviewStatus = true;
    /// <summary>
    /// zytools 是否获取参数成功
    /// </summary>
    private static bool zytoolsHasGetParamBack = false;

    void Aggregate_KRefreshRemoteConfigSucccessEvent() {

    }

    void Aggregate_KRefreshRemoteConfigFailedEvent(string errorMessage) {

    }

    /// <summary>
    /// For video-zone failures, and for a video display, the ad is reported unavailable; a received
    /// video reports it available. Other zone types are ignored.
    /// </summary>
    void Aggregate_KAdFailToReceiveEvent(ZYAGAdPlatformConfig config) {
        if (config.zoneType == ZYAdAggregate.ZYAGAdZoneType.Video) {
            if (kOnVideoAdAvailable != null)
                kOnVideoAdAvailable(false);
        }
    }

    void Aggregate_KAdReceivedEvent(ZYAGAdPlatformConfig config) {
        if (config.zoneType == ZYAdAggregate.ZYAGAdZoneType.Video) {
            if (kOnVideoAdAvailable != null)
                kOnVideoAdAvailable(true);
        }
    }

    /// <summary>
    /// A skipped video reports finished(false); a completed one reports finished(true).
    /// </summary>
    void Aggregate_KAdSkippedEvent(ZYAGAdPlatformConfig config) {
        if (config.zoneType == ZYAdAggregate.ZYAGAdZoneType.Video) {
            if (kOnVideoAdFinished != null)
                kOnVideoAdFinished(false);
        }
    }

    void Aggregate_KAdRequestEvent(ZYAGAdPlatformConfig config) {

    }

    void Aggregate_KAdCompleteEvent(ZYAGAdPlatformConfig config) {
        if (config.zoneType == ZYAdAggregate.ZYAGAdZoneType.Video) {
            if (kOnVideoAdFinished != null)
                kOnVideoAdFinished(true);
        }
    }

    void Aggregate_KAdDisplayEvent(ZYAGAdPlatformConfig config) {
        if (config.zoneType == ZYAdAggregate.ZYAGAdZoneType.Video) {
            if (kOnVideoAdAvailable != null)
                kOnVideoAdAvailable(false);
        }
    }

    void OnDestroy() {
        // Only the instance that performed initialization unsubscribes. Clearing isInited lets a
        // later Awake set everything up again.
        if (!isInited || instance != this)
            return;

        zyTools.kOnGetParamBack -= this.OnGetParamSuccess;
        zyTools.kOnGetParamError -= this.OnGetParamError;
        zyTools.kOnGetAdGift -= ZYToolsOnGetAdGift;
        zyTools.kOnRateBlock -= ZYToolsOnRateBlock;


        if (shareSdk != null) {
            shareSdk.shareHandler -= ShareResultHandler;
            shareSdk.authHandler -= AuthResultHandler;
        }
        isInited = false;
    }

    void Awake() {
        // isInited is static, so once one component has initialized, later copies skip setup and
        // do not replace instance.
        if (isInited)
            return;		        

        instance = this;

        Debug.Log(instance);

        zyTools = GetComponent<ZYTools>();
        zyTools.Init("YOUR_ZYTOOLS_APP_KEY", "mi", string.Empty);
        zyTools.InitAdsdk();
        // Both parameter callbacks set zytoolsHasGetParamBack, which releases the waiting Start
        // coroutine.
        zyTools.kOnGetParamBack += this.OnGetParamSuccess;
        zyTools.kOnGetParamError += this.OnGetParamError;
        zyTools.kOnGetAdGift += ZYToolsOnGetAdGift;
        zyTools.kOnRateBlock += ZYToolsOnRateBlock;

        shareSdk = GetComponent<ShareSDK>();
        shareSdk.shareHandler += ShareResultHandler;
        shareSdk.authHandler += AuthResultHandler;


        Analytics.Start();
            
        Debug.Log("这里是安卓设备");
        // Set last, so the static helpers stay inert if any call above throws.
        isInited = true;
    }

    void Update() {


        // On a back press the Android activity is asked to quit.
        if(ClickBack())
        {
            Debug.Log("tui");
            Call_AppQuit();
        }

        // The banner retry timer runs only while the in-game GUI is shown and the main menu is
        // hidden.
        if(inGameGUI.gameObject.activeInHierarchy && !mainMenuGUI.gameObject.activeInHierarchy)
        {
            Update_BannerIsShow();
        }
    }

    public delegate void GetParamSuccessCallback();
    public static event GetParamSuccessCallback kGetParamSuccessEvent;
    private void OnGetParamSuccess(string msg) {
        Debug.Log("ZYToolsOnGetParamBack : " + msg);
        
        // The flags are refreshed before the wait is released, so Call_Login and any subscriber
        // see the remote values.
        GetParam();
        
        zytoolsHasGetParamBack = true;
        if (kGetParamSuccessEvent != null)
            kGetParamSuccessEvent();
    }

    public delegate void GetParamErrorCallback();
    public static event GetParamErrorCallback kGetParamErrorEvent;
    private void OnGetParamError(string error) {
        // An error also releases Start, so login proceeds with the default "0" flags.
        zytoolsHasGetParamBack = true;

        if (kGetParamErrorEvent != null)
            kGetParamErrorEvent();
    }

	// Use this for initialization
	IEnumerator Start() {
        // Checks each frame until a parameter callback, success or error, has arrived; if neither
        // ever arrives, login is never called.
        yield return new WaitUntil(() => { return zytoolsHasGetParamBack; });

        //由native执行banner初始化
        //继续往下调用login
        Call_Login();
	}

    private static void OnVideoAdStartedEvent() {
        Debug.Log("onAdStartedEvent");
    }

    public delegate void OnVideoAdAvailable(bool available);
    /// <summary>
    /// These are public delegate fields rather than events, so assigning to one replaces all
    /// existing subscribers.
    /// </summary>
    public static OnVideoAdAvailable kOnVideoAdAvailable;
    private static void OnVideoAdPlayableEvent(bool playable) {
        if (kOnVideoAdAvailable != null)
            kOnVideoAdAvailable(playable);
    }

    public delegate void OnVideoAdFinished(bool isCompleted);
    public static OnVideoAdFinished kOnVideoAdFinished;

    public static string GetParamOf(string key) {
        // Returns "0" before initialization, which is the off value of the ad flags.
        if (!isInited)
            return "0";
        return zyTools.GetParamOf(key);
    }

    public static bool IsVideoAdAvailable() {
        // True only in the editor after init; on a device it returns false, so PlayVideoAd returns
        // early there.
        if (!isInited)
            return false;
        if (Application.isEditor)
            return true;
        return false;
    }

    public static void PlayVideoAd() {
        if (!isInited)
            return;
        if (!IsVideoAdAvailable())
            return;
        // In the editor a video is simulated as completed.
        if (Application.isEditor) {
            if (kOnVideoAdFinished != null)
                kOnVideoAdFinished(true);
            return;
        }
    }

    public static void ShowInstlAd() {
        // Both interstitial helpers skip before init and in the editor, and they pass no callback,
        // so the native side gets "0".
        if (!isInited)
            return;
        if (Application.isEditor)
            return;
        instance.Call_ShowInterstitialAd(null);
    }

    public static void ShowHomeInstlAd() {
        if (!isInited)
            return;
        if (Application.isEditor)
            return;
        instance.Call_ShowInterstitialAd(null);
    }

    public static void ShowBanner() {
        // Has no isInited check and needs instance to be assigned by Awake.
        instance.Call_ShowBannerAd();
    }

    public static void HideBanner() {
        instance.Call_DestroyBannerAd();
    }

    /// <summary>
    /// Every SendEvent overload is dropped silently before initialization.
    /// </summary>
    public static void SendEvent(string eventName, Dictionary<string, string> attributes) {
        if (!isInited)
            return;

        Analytics.Event(eventName, attributes);
    }

    public static void SendEvent(string eventName, int eventValue) {
        if (!isInited)
            return;

        Analytics.Event(eventName, new Dictionary<string, string>(), eventValue);
    }

    public static void SendEvent(string eventName, string label) {
        if (!isInited)
            return;

        Analytics.Event(eventName, label);
    }

    public static void SendEvent(string eventName) {
        if (!isInited)
            return;

        Analytics.Event(eventName);
    }

    public static void ShowAdCircle() {
        if (!isInited)
            return;
        zyTools.ShowAdCircle();
    }

    public static void ShowAdTriangle() {
        if (!isInited)
            return;
        zyTools.ShowAdTriangle();
    }

    public static void ShowBigPic() {
        if (!isInited)
            return;
        zyTools.ShowBigPic();
    }

    public static void HideAdCircle() {
        if (!isInited)
            return;
        zyTools.HideAdCircle();
    }

    public static void HideAdTriangle() {
        if (!isInited)
            return;
        zyTools.HideAdTriangle();
    }

    public static void ReviewPort() {
        if (!isInited)
            return;
        zyTools.ReviewPort();
    }

    public static bool IsCanRate() {
        if (!isInited)
            return false;
        return zyTools.IsCanRate();
    }

    public static bool isReviewStatus() {
        if (!isInited)
            return false;
        return zyToolsisReviewStatus;
    }

    public static void ShareScreenShoot(MonoBehaviour context) {
        // The capture starts even before the init check. path joins persistentDataPath with the
        // same file name for the share step.
        string screenShotFile = "temp_screen_shot.png";
        string path = System.IO.Path.Combine(Application.persistentDataPath, screenShotFile);
        ScreenCapture.CaptureScreenshot(screenShotFile);

        if (!isInited)
            return;
        // CaptureScreenshot writes its file after the frame renders, so sharing is handed to
        // CallFunctionUtils.CallDelay with 0.1. Outside the editor this offers the three listed
        // platforms.
        CallFunctionUtils.CallDelay(context, 0.1f, () => {
            if (!Application.isEditor) {
                ShareContent screenshotContent = new ShareContent();
                screenshotContent.SetImagePath(path);
                screenshotContent.SetShareType((int)ContentType.Image);
                shareSdk.ShowPlatformList(new PlatformType[] { PlatformType.WeChat, PlatformType.WeChatMoments, PlatformType.Facebook }, screenshotContent, 100, 100);
            }
        });
    }

    private static void ZYToolsOnGetAdGift(string msg) {
    }

    private static void ZYToolsOnRateBlock() {
    }

    private static void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result) {
        if (state == ResponseState.Success) {
            print("share result :");
            print(MiniJSON.jsonEncode(result));
        } else if (state == ResponseState.Fail) {
            // On failure, the result table is read for its error_code and error_msg entries.
            print("fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"]);
        } else if (state == ResponseState.Cancel) {
            print("cancel !");
        }
    }

    private static void AuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result) {
        if (state == ResponseState.Success) {
            print("authorize success !");
        } else if (state == ResponseState.Fail) {
            print("fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"]);
        } else if (state == ResponseState.Cancel) {
            print("cancel !");
        }
    }

    private bool _paused = false;

    void OnApplicationPause(bool pause) {
        // _paused is set on the first pause and never cleared, so every resume after that shows
        // the home interstitial.
        if (pause && !_paused) {
            _paused = true;
        } else if (!pause && _paused) {
            ShowHomeInstlAd();
        }
    }

    public static void RateWithTip() {
        Debug.Log("调用到渠道商店");
        if (!isInited)
            return;
        // The prompt texts are fixed here and passed as they are.
        zyTools.RateWithTip("进入评价", " ", "现在就去", "再说", "谢谢");
    }

    public static void RateWithUrl() {
        Debug.Log("调用评价问题");
        if (!isInited) {
            Debug.Log("调用退出评价了");
            return;
        }
            
        zyTools.RateWithUrl("恭喜获得400个金币");
    }

    public void ShowToast(string text)  
    {  
        try  
        {  
            // Any exception from the Java bridge, such as outside an Android player, is logged
            // rather than thrown.
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");  
            currentActivity.Call("ShowToast", new object[] { text });  
        }  
        catch(System.Exception ex)  
        {  
            Debug.LogError(ex);  
        }  
    }
    #region 参数配置 渠道共有参数

    /// <summary>
    /// Remote switches stored as strings. GetParam overwrites them, and the ad calls treat only "1"
    /// as enabled, so ads stay off until parameters arrive.
    /// </summary>
    public static string TIME_INTERVAL = "30";

    public static string BANNER = "0";

    public static string INTERSTITIAL = "0";

    public static string VIDEO = "0";


    /// <summary>
    /// banner show or not
    /// </summary>
    public void BannerSuccessShow(string str)
    {
        // Any string other than "1" marks the banner as not shown, which keeps Update_BannerIsShow
        // retrying.
        banner_succ = "1".Equals(str);
    }
    bool banner_succ;

    /// <summary>
    /// Countdown in seconds of game time; it is reset to bannernexttime after each retry.
    /// </summary>
    private float bannertime = 20;
    private float bannernexttime = 20;

    public void Update_BannerIsShow()
    {
        if (!banner_succ)
        {
            Debug.Log(bannertime);
            // Example: starting at 20, the first retry fires after about 20 seconds in game, then
            // every 20 seconds until banner_succ becomes true.
            if (bannertime <= 0)
            {
                bannertime = bannernexttime;
                Call_ShowBannerAd();
            }
            else
            {
                bannertime -= Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// banner destory
    /// </summary>
    public void Call_DestroyBannerAd()
    {
        try
        {
            // Does nothing unless the banner flag is "1".
            if (BANNER.Equals("1"))
            {
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                //调用java文件内方法如下：  
                currentActivity.Call("DestroyBannerAd");
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// banner show
    /// </summary>
    public void Call_ShowBannerAd()
    {
        try
        {
            Debug.Log("123123123123123");
            if (BANNER.Equals("1"))
            {
                Debug.Log("hdsjkfhsdljvnkxljfod");
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                //调用java文件内方法如下：  
                currentActivity.Call("ShowBannerAd");
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// interstitial show
    /// </summary>
    public void Call_ShowInterstitialAd(AndroidSDKGameEvent<bool> interstitialAdByCallBack)
    {
        try
        {
            // A non-null callback is stored for OnInterstitialAdClick; a null one leaves any
            // earlier stored callback in place.
            if (interstitialAdByCallBack != null)
            {
                onAdByCallBack = interstitialAdByCallBack;
            }

            if (INTERSTITIAL.Equals("1"))
            {
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                //调用java文件内方法如下：  
                if (interstitialAdByCallBack == null)
                {
                    // The argument tells the native side whether an answer is expected: "0"
                    // without a callback, "1" with one.
                    currentActivity.Call("ShowInterstitialAd", new object[] { "0" });
                }
                else
                {
                    onAdByCallBack = interstitialAdByCallBack;
                    currentActivity.Call("ShowInterstitialAd", new object[] { "1" });
                }
            }
            else
            {
                // With interstitials off, a waiting caller is answered false at once.
                if (interstitialAdByCallBack != null)
                {
                    this.OnInterstitialAdClick("0");
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }



    public AndroidSDKGameEvent<bool> onAdByCallBack = null;
    public void OnInterstitialAdClick(string click)
    {
        // Restores normal time scale before reporting, whether or not a callback is waiting.
        Time.timeScale = 1;
        if (onAdByCallBack != null)
        {
            if ("1".Equals(click))
            {
                onAdByCallBack(true);
            }
            else
            {
                onAdByCallBack(false);
            }
            // Cleared after one call, so each request is answered at most once.
            onAdByCallBack = null;
        }
    }

    /// <summary>
    /// NonSerialized keeps this flag out of Unity serialization, so it starts false each run.
    /// </summary>
    [System.NonSerialized]
    public bool videoLoadAd = false;
    public AndroidSDKGameEvent<bool> onVideoAdCallBack = null;

    /// <summary>
    /// 参数获取
    /// </summary>
    private void GetParam()
    {
        try
        {
            Debug.Log("进入在线参数");
            // A key is copied only when the service returns a non-empty value. Any exception is
            // swallowed and leaves the remaining flags at their previous values.
            if (zyTools.GetParamOf("timeinterval") != string.Empty)
            {
                TIME_INTERVAL = GetParamOf("timeinterval");
            }
            if (zyTools.GetParamOf("banner") != string.Empty)
            {
                BANNER = GetParamOf("banner");
                Debug.Log("BANNER" + BANNER);
            }
            if (zyTools.GetParamOf("Interstitial") != string.Empty)
            {
                INTERSTITIAL = GetParamOf("Interstitial");
                Debug.Log("Interstitial" + INTERSTITIAL);
            }
            if (zyTools.GetParamOf("Video") != string.Empty)
            {
                VIDEO = GetParamOf("Video");
                Debug.Log("Video" + VIDEO);
            }
        }
        catch (System.Exception)
        {

        }
    }

    private void Call_Login()
    {
        // Unlike the other bridge calls this has no try/catch, so a failing Java call escapes the
        // Start coroutine.
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        //调用java文件内方法如下：  
        currentActivity.Call("Login");
    }

    public void Call_AppQuit()
    {
        try
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            //调用java文件内方法如下：  
            currentActivity.Call("AppQuit");
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }


    /// <summary>
    /// 按下返回键
    /// </summary>
    public bool ClickBack()
    {
        // Unity maps the Android back button to KeyCode.Escape, so either check returns true on a
        // back press.
        if (Application.platform == RuntimePlatform.Android) { if (Input.GetKeyDown(KeyCode.Escape)) { return true; } }
        if (Input.GetKeyDown(KeyCode.Escape)) { return true; }
        return false;
    }

    /// <summary>
    /// 初始化激励视频（android）
    /// </summary>
    public void Call_InitVideoAd()
    {
        try
        {
            // Skips initialization once VideoInitSucc has reported a loaded video.
            if (VIDEO.Equals("1") && !videoLoadAd)
            {
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                //调用java文件内方法如下：  
                currentActivity.Call("InitVideoAd");
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }
    /// <summary>
    /// 激励视频（android）
    /// </summary>
    public void Call_ShowVideoAd(AndroidSDKGameEvent<bool> videoAdByCallBack)
    {
        try
        {
            // The callback is stored first. With video off it stays stored without being called;
            // with video on but not loaded it is answered false at once.
            if (videoAdByCallBack != null)
            {
                onVideoAdCallBack = videoAdByCallBack;
            }
            if (VIDEO.Equals("1"))
            {
                if (videoLoadAd)
                {
                    AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

                    currentActivity.Call("ShowVideoAd");
                }
                else
                {
                    this.OnVideoAdCallBack("0");
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }
    public void OnVideoAdCallBack(string show)
    {
        // Mirrors OnInterstitialAdClick: it restores time scale, answers once with true only for
        // "1", then clears the callback.
        Time.timeScale = 1;
        if (onVideoAdCallBack != null)
        {
            if ("1".Equals(show))
            {
                onVideoAdCallBack(true);
            }
            else
            {
                onVideoAdCallBack(false);
            }
            onVideoAdCallBack = null;
        }
    }
    public void VideoInitSucc(string succ)
    {
        // Load status is tracked only while video is enabled; any string other than "1" marks the
        // video as not loaded.
        if (VIDEO.Equals("1")) { videoLoadAd = "1".Equals(succ); }
    }
    #endregion

}
