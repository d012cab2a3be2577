/*
 * When the scene starts, a coroutine fetches game parameters over HTTP and sets CommentManager's
 * comment and bug-report switches from them. On a download error nothing is changed and isComment
 * stays false.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 游戏参数获取.
/// </summary>
using LitJson;
using System.Collections.Generic;

public class NewBehaviourScript : MonoBehaviour
{
    public bool isComment;
    public string gameParamUrl = "http://203.0.113.10:6601/GameServer/app/v1/gameParam/YOUR_APP_ID";

    // Use this for initialization
    void Start()
    {
        isComment = false;
        StartCoroutine(GetNetData());
    }

    /// <summary>
    /// 下载数据
    /// </summary>
    IEnumerator GetNetData()
    {

        WWW www = new WWW(gameParamUrl);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(reader);
            // Expects a dataList array whose entries carry name and value. Only the names irate
            // and bug are acted on, and a later entry with the same name overrides an earlier one.
            for (int i = 0; i < jd["dataList"].Count; i++)
            {
                //控制游戏评论开关
                if (jd["dataList"][i]["name"].ToString() == "irate")
                {
                    // Only a value of exactly 1 enables the switch and any other integer disables
                    // it. A non-integer value makes int.Parse throw, which ends the coroutine.
                    if (int.Parse(jd["dataList"][i]["value"].ToString()) == 1)
                    {
                        isComment = true;
                        Debug.Log("can comment");
                        CommentManager.instance.isNetComment = true;
                    }
                    else
                    {
                        isComment = false;
                        Debug.Log("can not comment");
                        CommentManager.instance.isNetComment = false;
                    }
                }
                //控制游戏反馈开关
                if (jd["dataList"][i]["name"].ToString() == "bug")
                {
                    if (int.Parse(jd["dataList"][i]["value"].ToString()) == 1)
                    {
                        CommentManager.instance.isBugOpen = true;
                    }
                    else
                    {
                        CommentManager.instance.isBugOpen = false;
                    }
                }
            }
        }
    }

}
