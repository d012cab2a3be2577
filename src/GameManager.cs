using System.Collections.Generic;
using System.Collections;
using System;
using System.IO;

using UnityEngine;
using UnityEngine.SceneManagement;

using LitJson;



public class GameManager : MonoBehaviour {

    public static GameManager instance;

	public int hideHelpLineAfterXScore;

	public GameState gameState;

	public bool oneMoreChanceUsed = false;
	public int gameOverCount = 0;

	public GameObject movieimage;
	public bool movie=false;
    

    string saveGamePath;

    Coroutine speedUpTimer;

	void Awake(){
		Application.targetFrameRate = 60;
		instance = this;

        saveGamePath = Application.persistentDataPath + "/" + Encrypter.GetMd5("game_archive") + ".dat";
    }

	// Use this for initialization
	void Start () {
        if (ScoreHandler.instance.isFirstEnter == 0)
        {
            ScoreHandler.instance.increaseSpecialPoints(100);
            ScoreHandler.instance.SetFirstEnter(1);
        }
        
		
	}
	

	// Update is called once per frame
	void Update () {
		
	}
	
    public bool IsGameDead()
    {
        gameOverCount++;

        if (gameOverCount >= 3)
        {
            return true;
        }
        else
        {
            return false;
        }
        
    }


    //返回第几次复活碎钻数量
     public int GetRebirthMoney()
    {
        switch (gameOverCount)
        {
            case 0:
                return 50;
            case 1:
                return 100;
            case 2:
                return 150;
        }

        return -1;
    }
	
    public void GameOver(){
        BusinessManager.HideBanner();
        gameState = GameState.gameover;
		SoundsManager.instance.PlayGameOverAudio();

        if (oneMoreChanceUsed)
        {
            // 结束游戏就删除过程数据
            // 统计数据上传
            DeleteSavedGame();

            var finalScore = ScoreHandler.instance.score;

            string task = null;
            if (finalScore < 10000)
            {
                task = "score_10000";
            }
            else if (finalScore < 20000)
            {
                task = "score_20000";
            }
            else
            {
                task = "score_more";
            }
            var key = finalScore / 1000;
            var attributes = new Dictionary<string, string>();
            attributes.Add("" + key * 1000, "" + finalScore);
            BusinessManager.SendEvent(task, attributes);

            Leaderboard.instance.reportScore(finalScore);

#if UNITY_WEBGL
            if (ScoreHandler.instance.playerComment == 0)
            {
                GUIManager.instance.ShowRateGUI();
            }
            else
            {
                GUIManager.instance.ShowGameOverGUI();
            }
            
#elif UNITY_IOS
            if (ScoreHandler.instance.playerComment == 0 && CommentManager.instance.isNetComment && (BusinessManager.GetParamOf("ZYIrate") == "1"))
            {
                GUIManager.instance.ShowRateGUI();
            }
            else
            {
                GUIManager.instance.ShowGameOverGUI();
            }
            
#else
            GUIManager.instance.ShowGameOverGUI();
#endif

        }
        else
        {
            GUIManager.instance.ShowOneMoreChanceGUI();
        }
    }

	public void StartGame(){

        var task = "ball_using";
        var attributes = new Dictionary<string, string>();
        attributes.Add("name",ShopHandler.instance.shopItemToUse.name);
        BusinessManager.SendEvent(task, attributes);

        ResetGame ();

		//是否播放教程动画，只在第一次开始游戏播放
		GUIManager.instance.tutorialGUI.ShowIfNeverAppeared ();

        BusinessManager.ShowBanner();
        
        gameState = GameState.game;
	}

    public void StartSavedGame()
    {
        ResetGame();
        BusinessManager.ShowBanner();
        gameState = GameState.game;

        LoadGame();
    }

	public void GamePause(){
		gameState = GameState.gamepause;
	}

	public void GamePlay(){
		gameState = GameState.game;
	}

	void ResetGame(){

		gameOverCount = 0;
		oneMoreChanceUsed = false;

		ScoreHandler.instance.reset ();
		RowsManager.instance.Reset ();
		ShootHandler.instance.Reset ();
		BallsContainer.instance.Reset ();
		GraphicEffectsContainer.instance.Reset ();
		MainBall.instance.Reset ();

	}

	public void StartSpeedUpTimer(){
		speedUpTimer = StartCoroutine (SpeedUpTimer());
	}

	public void StopSpeedUpTimer(){
		if (speedUpTimer != null) {
			StopCoroutine (speedUpTimer);
		}
		speedUpTimer = null;
	}

	IEnumerator SpeedUpTimer(){
		yield return	new WaitForSeconds (6);

		InGameGUI.instance.ShowSpeedUpIcon ();

	}

	public void SpeedUp(){
		Time.timeScale = 2;
	
		InGameGUI.instance.RunSpeedUpAction ();
	}

	public void SpeedDown(){
		Time.timeScale = 1;

		InGameGUI.instance.HideSpeedUpIcon ();
	}

    public void SaveGame()
    {
        try
        {
            JsonData jsonObject = new JsonData();
            jsonObject.SetJsonType(JsonType.Object);
            jsonObject["score"] = ScoreHandler.instance.score;
            jsonObject["one_more_chance_used"] = oneMoreChanceUsed;
            jsonObject["game_over_count"] = gameOverCount;

            jsonObject["balls"] = ShootHandler.instance.ammos;
            jsonObject["point_x"] = Pointer.instance.transform.position.x;

            // save rows
            RowsManager.instance.Encode(jsonObject);

            JsonWriter writer = new JsonWriter();
            writer.PrettyPrint = true;	//是否对结果排版
            writer.IndentValue = 4;		//排版缩进量
            JsonMapper.ToJson(jsonObject, writer);

            string jsonResult = writer.ToString();

            File.WriteAllText(saveGamePath, jsonResult);
        }
        catch(Exception exception)
        {
            Debug.LogError(exception);
        }
        
    }

    public void LoadGame()
    {
        try
        {
            var jsonString = File.ReadAllText(saveGamePath);

            JsonData jsonObject = JsonMapper.ToObject(jsonString);

            ScoreHandler.instance.score = (int)jsonObject["score"];
            oneMoreChanceUsed = (bool)jsonObject["one_more_chance_used"];
            gameOverCount = (int)jsonObject["game_over_count"];

            ShootHandler.instance.ammos = (int)jsonObject["balls"];
            var px = (float)(double)jsonObject["point_x"];
            var pointerPos = Pointer.instance.transform.position;
            pointerPos.x = px;
            Pointer.instance.transform.position = pointerPos;

            RowsManager.instance.Decode(jsonObject);
        }
        catch(Exception exception)
        {
            Debug.LogError(exception);
            // A save that can't be read in full gives a new game, not a half-restored one.
            ResetGame();
        }
        
    }

    public void DeleteSavedGame()
    {
        if (File.Exists(saveGamePath))
        {
            File.Delete(saveGamePath);
        }
    }


    public bool SaveGameExists()
    {
        return File.Exists(saveGamePath);
    }

	public enum GameState{
		menu,
		game,
		gamepause,
		gameover,
		shop
}
}
