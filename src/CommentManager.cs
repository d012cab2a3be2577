using System;
using UnityEngine;

public class CommentManager : MonoBehaviour
{
    public bool isComment;
    public bool isNetComment;
    public bool isBugOpen;
    public static CommentManager instance;

    private string commentTime = string.Empty;

    void Awake()
    {
        instance = this;
    }
    public void MyComment()
    {
#if UNITY_STANDALONE_WIN
            return;
#endif
        if (!isNetComment)
            return;
#if UNITY_ANDROID
        BusinessManager.RateWithTip();
#elif UNITY_IOS
        BusinessManager.RateWithTip();
#endif
        this.commentTime = System.DateTime.Now.ToString();
    }

    private void OnApplicationFocus()
    {
        if (!isNetComment)
        {
            return;
        }
        if (!string.IsNullOrEmpty(this.commentTime))
        {
            TimeSpan span = System.DateTime.Now - Convert.ToDateTime(this.commentTime);
            this.isComment = span.TotalSeconds >= 10.0;

			if (isComment&& ScoreHandler.instance.playerComment==0)
            {
				this.commentTime=string.Empty;
                ScoreHandler.instance.PlayerComment(1);
				ScoreHandler.instance.increaseSpecialPoints(400);
				ScoreHandler.instance.PlayerComment(2);
				GUIManager.instance.ShowGetMoneyGUI(400);
                PlayerPrefs.SetInt("lululu", 2);
                print("zhixingle");
            }
        }
    }
    public void OnApplicationFocus400()
    {
        if (!string.IsNullOrEmpty(this.commentTime) && isComment && ScoreHandler.instance.playerComment == 0)
        {
            GUIManager.instance.ShowGetMoneyGUI(400);
        }
    }
    public void OnApplicationFocus50()
    {
        GUIManager.instance.ShowGetMoneyGUI(50);
    }
}
