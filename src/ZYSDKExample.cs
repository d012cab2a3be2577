/*
 * Android demo that initializes ZYTools, subscribes to its parameter, rating and big-picture
 * callbacks, and saves the first launch time in PlayerPrefs. When online parameters arrive,
 * GetParam copies the banner and interstitial switches and the rating interval into fields. The
 * banner and interstitial methods call Java methods on the current Unity activity only when their
 * switch is exactly "1". Update retries InitInterstitialAd every poorTime seconds while the
 * network is reachable and ifshowad is false. IfShowAd and CallADClick take string flags that set
 * ifshowad and report completion through the static _OnAdFinished. A rating counter stored under
 * "RateNum" drives a prompt every third click, with -1 meaning already rated.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ZYSDKExample : MonoBehaviour
{
    public ZYTools zyTools;
    public string zyKey;

    //评价计数器
    private int rateNum;
    //首次启动时间
    private string firstStartTime;
    //七日任务天数
    private int runTime;

    #region 控制广告显示相关
    /// <summary>
    /// 控制广告显示
    /// </summary>
    private float nextTime;
    /// <summary>
    /// 防止非法操作
    /// </summary>
    private float poorTime = 5.0f;
    /// <summary>
    /// 1.是否开启广告
    /// </summary>
    public static string ad_banner = "0";
    /// <summary>
    /// Both switches default to "0", so every ad call is a no-op until GetParam copies a non-empty
    /// online value; any value other than "1" keeps them off.
    /// </summary>
    public static string ad_interstitial = "0";
    /// <summary>
    /// 当前界面是否显示广告
    /// </summary>
    public static bool ifshowad;
    /// <summary>
    /// isCompleted is true only when CallADClick receives "1".
    /// </summary>
    public delegate void OnAdFinished(bool isCompleted);
    /// <summary>
    /// 2.回调给外部广告是否完成
    /// </summary>
    public static OnAdFinished _OnAdFinished;
    #endregion

    #region 评价相关变量
    //线上参数
    public enum _time { days, housrs, minutes }
    /// <summary>
    /// The rating interval is in minutes and defaults to 30. It is stored as a string and passed to
    /// int.Parse on each check in CommentWhether.
    /// </summary>
    private string TIME_INTERVAL = "30";
    #endregion

    /// <summary>
    /// Awake passes the current time to FirstStartTime on every launch, but that setter only stores
    /// it when no saved value exists, so the saved time stays that of the first launch.
    /// </summary>
    void Awake()
    {
        // Uses the "android" platform and an empty app id.
        zyTools.Init(zyKey, "android", string.Empty);
        zyTools.InitAdsdk();

        #region 回调
        zyTools.kOnGetParamBack += OnGetParamSuccess;
        zyTools.kOnRateBlock += OnRateSuccess;
        zyTools.kOnBigPicClose += OnBigPicAdClose;
        #endregion

        //首次启动时间
        FirstStartTime = System.DateTime.Now.ToString();
    }

    void Start()
    {
        // Gets the current activity through UnityPlayer and calls its no-argument Login method.
        // The ad methods below repeat this pattern.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("Login");//调用Android方法的名字要对应
    }

    void OnDestroy()
    {
        // Unsubscribes the same three handlers that Awake added.
        zyTools.kOnGetParamBack -= OnGetParamSuccess;
        zyTools.kOnRateBlock -= OnRateSuccess;
        zyTools.kOnBigPicClose -= OnBigPicAdClose;
    }

    /// <summary>
    /// 获取配置成功，弹广告
    /// </summary>
    /// <param name="msg"></param>
    void OnGetParamSuccess(string msg)
    {
        Debug.Log("在线参数：" + msg);

        GetParam();
    }

    /// <summary>
    /// 评价回调
    /// </summary>
    void OnRateSuccess()
    {
        // Writing -1 marks the game as rated. The setter's guard reads the stored value, so after
        // -1 is saved every later write is ignored and the prompt cannot return.
        RateNum = -1;
    }

    /// <summary>
    /// 大图下架回调
    /// </summary>
    void OnBigPicAdClose()
    {
    }

    /// <summary>
    /// 测试按钮
    /// </summary>
    public void OnZYSDKShowBigPicButtonClicked()
    {
        zyTools.ShowBigPic();
    }

    /// <summary>
    /// 测试按钮
    /// </summary>
    public void OnZYSDKShowTriangleAdButtonClicked()
    {
        zyTools.ShowAdTriangle();
    }

    /// <summary>
    /// 测试按钮
    /// </summary>
    public void OnZYSDKHideTriangleAdButtonClicked()
    {
        zyTools.HideAdTriangle();
    }

    /// <summary>
    /// 测试按钮
    /// </summary>
    public void OnZYSDKShowCircleAdButtonClicked()
    {
        zyTools.ShowAdCircle();
    }

    /// <summary>
    /// 测试按钮
    /// </summary>
    public void OnZYSDKHideCircleAdButtonClicked()
    {
        zyTools.HideAdCircle();
    }

    /// <summary>
    /// 测试按钮
    /// </summary>
    public void OnZYSDKReviewPortButtonClicked()
    {
        zyTools.ReviewPort();
    }

    #region 评价(调用单独评价方法修改)
    /// <summary>
    /// 测试按钮
    /// </summary>
    public void OnZYSDKRateButtonClicked()
    {
        //取消永久展示
        if (PlayerPrefs.GetInt("RateNum") !=-1)
        {
            // GetInt returns 0 when no key exists, so the first click can prompt. For example,
            // stored counts 0, 3 and 6 prompt once the interval has passed, while 1, 2, 4 and 5
            // only increment.
            if (PlayerPrefs.GetInt("RateNum") % 3 == 0 && CommentWhether())
            {
                zyTools.RateWithTip("玩的开心吗？", "良心游戏不容易，给个好评暖暖心？", "好嘞！", "不去！", "评论成功！");
            }
            // The increment goes through the property, so the getter reloads the count from
            // PlayerPrefs and the setter saves the new value.
            RateNum++;
        }
    }

    /// <summary>
    /// 评价计数器
    /// </summary>
    public int RateNum
    {
        set
        {
            // Skips the write when the stored value is -1 or when the cached field already equals
            // the new value.
            if((PlayerPrefs.GetInt("RateNum") != -1)&&(rateNum!=value))
            {
                rateNum = value;
                PlayerPrefs.SetInt("RateNum", rateNum);
                PlayerPrefs.Save();
            }
        }
        get
        {
            // The field is only a cache and is refreshed from PlayerPrefs whenever a value is
            // saved there.
            if (PlayerPrefs.HasKey("RateNum"))
                rateNum = PlayerPrefs.GetInt("RateNum");
            return rateNum;
        }
    }


    /// <summary>
    /// 计算时间差
    /// </summary>
    /// <param name="starttime">开始时间</param>
    /// <param name="endtime">截止时间</param>
    /// <param name="time">返回时间</param>
    /// <returns></returns>
    public int TDOA(System.DateTime starttime, System.DateTime endtime, _time time)
    {
        DateTime timeStart = starttime;  //开始时间 
        DateTime timeEnd = endtime;  //截止时间 
        // Both times become tick-based spans and Duration() takes the absolute difference, so
        // argument order does not matter. For example, 10:00 to 11:30 gives 0 days, 1 hour
        // (truncated) and 90 minutes.
        TimeSpan start_ts = new System.TimeSpan(timeStart.Ticks);
        TimeSpan end_ts = new System.TimeSpan(timeEnd.Ticks);
        TimeSpan temp_ts = start_ts.Subtract(end_ts).Duration();
        switch (time)
        {
            case _time.days:
                return temp_ts.Days;
            case _time.housrs:
                return (int)temp_ts.TotalHours;
            case _time.minutes:
                return (int)temp_ts.TotalMinutes;
            default:
                // Only reached for a value outside the three enum members.
                return -1;
        }
    }

    /// <summary>
    /// 评论判断(距首次启动的时间不少于设定间隔)
    /// </summary>
    /// <returns></returns>
    bool CommentWhether()
    {
        // The saved first-launch string is parsed back into a DateTime. For example, with
        // TIME_INTERVAL "30", a first launch 20 minutes ago returns false and one 45 minutes ago
        // returns true.
        var temptimeinterval = TDOA(System.Convert.ToDateTime(FirstStartTime), System.DateTime.Now, _time.minutes);
        var timeinterval = TIME_INTERVAL;
        if (temptimeinterval != -1)
        {
            Debug.Log("评价获取到timedifference：---" + temptimeinterval);
            Debug.Log("评价获取到：timedifference>=int.Parse(timeinterval)---" + temptimeinterval + ">=" + int.Parse(timeinterval));
            if (temptimeinterval >= int.Parse(timeinterval))
            {
                return true;
            }
        }
        //如果以上都不成立
        Debug.Log("评价不能展示");
        return false;
    }
    #endregion

    /// <summary>
    /// 首次启动时间
    /// </summary>
    public string FirstStartTime  
    {
        set
        {
            // The value is saved only when the key is absent, so later assignments leave the
            // stored time unchanged.
            if (!PlayerPrefs.HasKey("FirstStartTime"))
            {
                firstStartTime = value;
                PlayerPrefs.SetString("FirstStartTime", firstStartTime);
                PlayerPrefs.Save();
            }
        }
        get
        {
            if (PlayerPrefs.HasKey("FirstStartTime"))
            {
                firstStartTime = PlayerPrefs.GetString("FirstStartTime");
            }
            return firstStartTime;
        }
    }

    /// <summary>
    /// 七日任务天数
    /// </summary>
    public int RunTime
    {
        set
        {
            // Unlike RateNum, this setter writes every value unconditionally.
            runTime = value;
            PlayerPrefs.SetInt("RunTime", runTime);
            PlayerPrefs.Save();
        }
        get
        {
            if (PlayerPrefs.HasKey("RunTime"))
            {
                runTime = PlayerPrefs.GetInt("RunTime");
            }
            return runTime;
        }
    }

    #region 代码控制摘要
    /// <summary>
    /// 获取聚合参数
    /// </summary>
    public void GetParam()
    {
        // An empty result leaves the current value in place, so a missing online parameter keeps
        // the default or an earlier value.
        if(zyTools.GetParamOf("banner") != string.Empty)
        {
            ad_banner = zyTools.GetParamOf("banner");
        }
        if (zyTools.GetParamOf("Interstitial") != string.Empty)
        {
            ad_interstitial = zyTools.GetParamOf("Interstitial");
        }

        if(zyTools.GetParamOf("timeinterval") != string.Empty)
        {
            TIME_INTERVAL = zyTools.GetParamOf("timeinterval");
        }
    }

    /// <summary>
    /// 展示banner
    /// </summary>
    public void ShowBanner()
    {
        // Forwards to the activity only when the banner switch equals "1".
        if (ad_banner.Equals("1"))
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("ShowBannerAd");//调用Android方法的名字要对应
        }
    }

    /// <summary>
    /// 隐藏banner
    /// </summary>
    public void HideBanner()
    {
        if (ad_banner.Equals("1"))
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("DestroyBannerAd");//调用Android方法的名字要对应
        }
    }

    /// <summary>
    /// 展示插屏
    /// </summary>
    public void ShowInstlAd()
    {
        if (ad_interstitial.Equals("1"))
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("ShowInterstitialAd");//调用Android方法的名字要对应
        }
    }

    /// <summary>
    /// 显示toast
    /// </summary>
    public void ShowToast(string str)
    {
        // The toast is also gated by the interstitial switch and passes str as the single Java
        // argument.
        if (ad_interstitial.Equals("1"))
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("ShowToast", str);
        }
    }

    /// <summary>
    /// 加载插屏
    /// </summary>
    void InitInterstitialAd()
    {
        if (ad_interstitial.Equals("1"))
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("InitInterstitialAd");//调用Android方法的名字要对应
        }
    }

    /// <summary>
    /// 执行控制广告频率
    /// </summary>
    void Update()
    {
        // Retries only while some network is reachable and no ad is flagged as showing.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (ifshowad == false && Time.time > nextTime)
            {
                Debug.Log("Time.time" + Time.time);
                Debug.Log("nextTime" + nextTime);
                // nextTime starts at 0, so the first qualifying frame loads immediately. After
                // that, for example, Time.time 12.3 sets the next attempt at 17.3.
                nextTime = Time.time + poorTime;
                InitInterstitialAd();
            }
        }
    }

    /// <summary>
    /// 接收底层回调是否显示广告
    /// </summary>
    /// <param name="str"></param>
    public void IfShowAd(string str)
    {
        // ifshowad becomes true only when both the online switch and the incoming flag are "1";
        // any other string clears it.
        if (ad_interstitial.Equals("1") && str.Equals("1"))
        {
            ifshowad = true;
        }
        else
        {
            ifshowad = false;
        }
    }

    /// <summary>
    /// 接收底层回调播放时间
    /// </summary>
    /// <param name="str"></param>
    public void CallADClick(string str)
    {
        // Clearing ifshowad lets Update resume its periodic loading. The null checks mean a
        // missing subscriber is skipped silently.
        ifshowad = false;
        if (str.Equals("1"))
        {
            if (_OnAdFinished != null)
            {
                _OnAdFinished(true);
            }
        }
        else
        {
            if (_OnAdFinished != null)
            {
                _OnAdFinished(false);
            }
        }
    }

    #endregion

}
