// Stand-in for the ShareSDK sharing plugin: ShowPlatformList records the request and answers
// through shareHandler as a successful share of the content it got.
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace cn.sharesdk.unity3d {
    public delegate void ResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result);

    public enum PlatformType { WeChat, WeChatMoments, Facebook }

    public enum ContentType { Image }

    public class ShareContent {
        public string imagePath;
        public int shareType;

        public void SetImagePath(string path) { imagePath = path; }

        public void SetShareType(int type) { shareType = type; }
    }

    public class ShareSDK : MonoBehaviour {
        public ResultHandler shareHandler;
        public ResultHandler authHandler;

        /// <summary>
        /// The share requests made, in order.
        /// </summary>
        public List<(PlatformType[] platforms, ShareContent content)> requests { get; } = new List<(PlatformType[], ShareContent)>();

        public void ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y) {
            requests.Add((platforms, content));
            Debug.Log("ShareSDK.ShowPlatformList " + string.Join(",", platforms) + " " + content.imagePath);
            // The handler runs before this returns and names the first platform; the real plugin
            // answers after the user picks a platform from its menu.
            if (shareHandler != null)
                shareHandler(requests.Count, ResponseState.Success, platforms[0],
                    new Hashtable { { "imagePath", content.imagePath }, { "shareType", content.shareType } });
        }
    }

    public static class MiniJSON {
        public static string jsonEncode(object json) {
            return JsonMapper.ToJson(json);
        }
    }
}
