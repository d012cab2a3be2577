/*
 * Demo component that wires ZYTools and the ZYAdAggregate ad aggregator to four buttons and a
 * status text on iOS. Awake initializes ZYTools and subscribes to its parameter callback and to
 * the aggregator's config and ad-lifecycle events. When parameters arrive, remote configs are
 * requested for the banner, interstitial and video zone types. Either config outcome then
 * initializes each zone by name. From then on, received, display and failure events switch the
 * buttons on and off while the click handlers show or hide ads.
 */
using UnityEngine;
using UnityEngine.UI;
using static ZYAdAggregate;

public class ZYAdAggregateExample : MonoBehaviour
{
    /// <summary>
    /// Awake dereferences zyAd, zyTools, outputText and the four buttons without null checks, so
    /// all must be assigned before the component wakes.
    /// </summary>
    public ZYAdAggregate zyAd;
    public ZYTools zyTools;
    public string zyKey;
    public string appId;

    public Text outputText;
    public Button showBannerButton;
    public Button hideBannerButton;
    public Button showInterstitialButton;
    public Button showVideoButton;
    /// <summary>
    /// These zone names are passed to every Init, Show and Hide call below, so one zone must use
    /// the same string in all of them.
    /// </summary>
    public string bannnerZoneName="banner";
    public string interstitialZoneName = "插屏";
    public string videoZoneName = "视频";

    void Awake()
    {
        // The platform is fixed to "iOS" here, with the app id taken from the inspector.
        zyTools.Init(zyKey, "iOS", this.appId);
        zyTools.InitAdsdk();

        #region 回调
        zyTools.kOnGetParamBack += OnGetParamSuccess;

        zyAd.kRefreshRemoteConfigFailedEvent += ZyAd_KRefreshRemoteConfigFailedEvent;
        zyAd.kRefreshRemoteConfigSucccessEvent += ZyAd_KRefreshRemoteConfigSucccessEvent;
        zyAd.kAdDisplayEvent += ZyAd_KAdDisplayEvent;
        zyAd.kAdCompleteEvent += ZyAd_KAdCompleteEvent;
        zyAd.kAdRequestEvent += ZyAd_KAdRequestEvent;
        zyAd.kAdSkippedEvent += ZyAd_KAdSkippedEvent;
        zyAd.kAdReceivedEvent += ZyAd_KAdReceivedEvent;
        zyAd.kAdFailToReceiveEvent += ZyAd_KAdFailToReceiveEvent;
        #endregion

        // The buttons start disabled and only ZyAd_KAdReceivedEvent turns them on, so a Show call
        // cannot be clicked before that zone has reported a received ad.
        showBannerButton.interactable = false;
        hideBannerButton.interactable = false;
        showInterstitialButton.interactable = false;
        showVideoButton.interactable = false;

        outputText.text = "正在初始化ZYSDK";
    }


    /// <summary>
    /// 获取配置成功，获取聚合配置
    /// </summary>
    void OnGetParamSuccess(string msg)
    {
        outputText.text = "正在获取聚合配置";
        // Requests configs for all three zone types at once; the outcome arrives through either
        // the success or the failed event.
        zyAd.RefreshRemoteConfigs(new ZYAGAdZoneType[] { ZYAGAdZoneType.Banner, ZYAGAdZoneType.Interstitial, ZYAGAdZoneType.Video });
    }

    private void ZyAd_KAdFailToReceiveEvent(ZYAGAdPlatformConfig config)
    {
        outputText.text = "获取" + config.zoneName + "广告失败";

        // A banner failure leaves the banner buttons in their current state, while a failed
        // interstitial or video load disables its show button.
        if (config.zoneType == ZYAGAdZoneType.Banner)
        {
        }
        else if (config.zoneType == ZYAGAdZoneType.Interstitial)
        {
            showInterstitialButton.interactable = false;
        }
        else if (config.zoneType == ZYAGAdZoneType.Video)
        {
            showVideoButton.interactable = false;
        }
    }

    private void ZyAd_KAdReceivedEvent(ZYAGAdPlatformConfig config)
    {
        outputText.text = "获取" + config.zoneName + "广告成功";

        Debug.Log("config.zoneType = " + config.zoneType);

        // Each zone type enables only its own buttons; the banner zone enables both show and hide.
        if (config.zoneType == ZYAGAdZoneType.Banner)
        {
            showBannerButton.interactable = true;
            hideBannerButton.interactable = true;
        }
        else if (config.zoneType == ZYAGAdZoneType.Interstitial)
        {
            showInterstitialButton.interactable = true;
        }
        else if (config.zoneType == ZYAGAdZoneType.Video)
        {
            showVideoButton.interactable = true;
        }
    }

    private void ZyAd_KAdSkippedEvent(ZYAGAdPlatformConfig config)
    {
        outputText.text = config.zoneName + "广告展示被跳过";
    }

    private void ZyAd_KAdRequestEvent(ZYAGAdPlatformConfig config)
    {
        outputText.text = "正在获取" + config.zoneName + "广告";
    }

    private void ZyAd_KAdCompleteEvent(ZYAGAdPlatformConfig config)
    {
        outputText.text = config.zoneName + "广告展示完成";
    }

    private void ZyAd_KAdDisplayEvent(ZYAGAdPlatformConfig config)
    {
        outputText.text = config.zoneName + "广告正在展示";

        // Interstitial and video buttons are disabled as soon as the ad displays and stay off
        // until another received event for that zone. Banner buttons are untouched, so the banner
        // can still be toggled.
        if (config.zoneType == ZYAGAdZoneType.Interstitial)
        {
            showInterstitialButton.interactable = false;
        }
        else if (config.zoneType == ZYAGAdZoneType.Video)
        {
            showVideoButton.interactable = false;
        }
    }

    private void ZyAd_KRefreshRemoteConfigSucccessEvent()
    {

        // The banner is hidden right after it is initialized, so it stays off screen until the
        // show button is pressed.
        zyAd.InitBanner(bannnerZoneName);
        zyAd.HideBanner(bannnerZoneName);
        zyAd.InitInterstitial(interstitialZoneName);
        zyAd.InitVideo(videoZoneName);

        outputText.text = "聚合配置获取成功";
    }

    private void ZyAd_KRefreshRemoteConfigFailedEvent(string errorMessage)
    {
        // The failure path runs the same zone setup as the success path, so ads are still
        // initialized; only the status text differs.
        zyAd.InitBanner(bannnerZoneName);
        zyAd.HideBanner(bannnerZoneName);
        zyAd.InitInterstitial(interstitialZoneName);
        zyAd.InitVideo(videoZoneName);
        outputText.text = "聚合配置获取失败";
    }

    #region 按键点击事件
    /// <summary>
    /// The click handlers do not check readiness themselves and rely on the button interactability
    /// set by the ad events.
    /// </summary>
    public void OnShowBannerButtonClicked()
    {
        zyAd.ShowBanner(bannnerZoneName);
    }

    public void OnHideBannerButtonClicked()
    {
        zyAd.HideBanner(bannnerZoneName);
    }

    public void OnShowInterstitialButtonClicked()
    {
        zyAd.ShowInterstitial(interstitialZoneName);
    }

    public void OnShowVideoButtonClicked()
    {
        zyAd.ShowVideo(videoZoneName);
    }
    #endregion
}
