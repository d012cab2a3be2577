// Stand-in for the ZYAdAggregate ad mediation SDK: each call is recorded and answered at once
// with the events a successful ad network would raise.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ZYAGAdPlatformConfig {
    public ZYAdAggregate.ZYAGAdZoneType zoneType;
    public string zoneName;
}

public class ZYAdAggregate : MonoBehaviour {
    public enum ZYAGAdZoneType { Banner, Interstitial, Video }

#pragma warning disable CS0067 // the failure events: this stand-in always succeeds
    public event Action kRefreshRemoteConfigSucccessEvent;
    public event Action<string> kRefreshRemoteConfigFailedEvent;
    public event Action<ZYAGAdPlatformConfig> kAdRequestEvent;
    public event Action<ZYAGAdPlatformConfig> kAdReceivedEvent;
    public event Action<ZYAGAdPlatformConfig> kAdFailToReceiveEvent;
    public event Action<ZYAGAdPlatformConfig> kAdDisplayEvent;
    public event Action<ZYAGAdPlatformConfig> kAdCompleteEvent;
    public event Action<ZYAGAdPlatformConfig> kAdSkippedEvent;
#pragma warning restore CS0067

    /// <summary>
    /// The calls made, in order, as "Method(argument)".
    /// </summary>
    public List<string> calls { get; } = new List<string>();

    public void RefreshRemoteConfigs(ZYAGAdZoneType[] zoneTypes) {
        Record(string.Join(",", zoneTypes));
        if (kRefreshRemoteConfigSucccessEvent != null)
            kRefreshRemoteConfigSucccessEvent();
    }

    public void InitBanner(string zoneName) { Raise(ZYAGAdZoneType.Banner, zoneName, kAdRequestEvent, kAdReceivedEvent); }

    public void InitInterstitial(string zoneName) { Raise(ZYAGAdZoneType.Interstitial, zoneName, kAdRequestEvent, kAdReceivedEvent); }

    public void InitVideo(string zoneName) { Raise(ZYAGAdZoneType.Video, zoneName, kAdRequestEvent, kAdReceivedEvent); }

    public void ShowBanner(string zoneName) { Raise(ZYAGAdZoneType.Banner, zoneName, kAdDisplayEvent, kAdCompleteEvent); }

    public void ShowInterstitial(string zoneName) { Raise(ZYAGAdZoneType.Interstitial, zoneName, kAdDisplayEvent, kAdCompleteEvent); }

    public void ShowVideo(string zoneName) { Raise(ZYAGAdZoneType.Video, zoneName, kAdDisplayEvent, kAdCompleteEvent); }

    public void HideBanner(string zoneName) { Record(zoneName); }

    void Raise(ZYAGAdZoneType zoneType, string zoneName, Action<ZYAGAdPlatformConfig> first, Action<ZYAGAdPlatformConfig> then, [CallerMemberName] string method = null) {
        Record(zoneName, method);
        var config = new ZYAGAdPlatformConfig { zoneType = zoneType, zoneName = zoneName };
        if (first != null)
            first(config);
        if (then != null)
            then(config);
    }

    void Record(string arg, [CallerMemberName] string method = null) {
        calls.Add(method + "(" + arg + ")");
        Debug.Log("ZYAdAggregate." + method + "(" + arg + ")");
    }
}
