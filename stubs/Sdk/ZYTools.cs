// Stand-in for the ZYTools SDK (online parameters, rating, promotion ads): the online parameters
// are read from a JSON file and raised on the frame after Init; the other calls are recorded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using LitJson;
using UnityEngine;

public class ZYTools : MonoBehaviour {
    /// <summary>
    /// The online parameters: a JSON object of string values.
    /// </summary>
    public static string paramsPath = Path.Combine(AppContext.BaseDirectory, "Sdk", "ZYToolsParams.json");

    public event Action<string> kOnGetParamBack;
    public event Action<string> kOnGetParamError;
#pragma warning disable CS0067 // raised from the SDK's own screens, which are not here
    public event Action<string> kOnGetAdGift;
    public event Action kOnRateBlock;
    public event Action kOnBigPicClose;
#pragma warning restore CS0067

    /// <summary>
    /// Names of the methods called, in order.
    /// </summary>
    public List<string> calls { get; } = new List<string>();

    readonly Dictionary<string, string> param = new Dictionary<string, string>();

    public void Init(string appKey, string channel, string appId) {
        Record();
        StartCoroutine(LoadParams());
    }

    public void InitAdsdk() { Record(); }

    public string GetParamOf(string key) {
        return param.TryGetValue(key, out var value) ? value : string.Empty;
    }

    /// <summary>
    /// Waits a frame, as a network answer would, so handlers added after Init hear the result.
    /// </summary>
    IEnumerator LoadParams() {
        yield return null;
        string text = null, error = null;
        try {
            text = File.ReadAllText(paramsPath);
            JsonData data = JsonMapper.ToObject(text);
            foreach (string key in data.Keys)
                param[key] = data[key].ToString();
        } catch (Exception e) {
            error = e.Message;
        }
        if (error != null) {
            Debug.LogError("ZYTools online parameters: " + error);
            if (kOnGetParamError != null)
                kOnGetParamError(error);
        } else if (kOnGetParamBack != null) {
            kOnGetParamBack(text);
        }
    }

    public void ReviewPort() { Record(); }

    public bool IsCanRate() {
        Record();
        return true;
    }

    public void RateWithTip(string title, string message, string okText, string cancelText, string thanksText) {
        Record(" " + title + " " + message);
    }

    public void RateWithUrl(string tip) { Record(" " + tip); }

    public void ShowBigPic() { Record(); }

    public void ShowAdTriangle() { Record(); }

    public void HideAdTriangle() { Record(); }

    public void ShowAdCircle() { Record(); }

    public void HideAdCircle() { Record(); }

    void Record(string args = "", [CallerMemberName] string method = null) {
        calls.Add(method);
        Debug.Log("ZYTools." + method + args);
    }
}
