/*
 * Runs a single race scene. Start finds the timer, player, end point and UI panels, and takes
 * lives and the running total from GameManager. Update copies lives, score and elapsed time from
 * the player and timer every frame. EndGame stops the timer, hands those values to GameManager and
 * saves them, then hides the HUD. Three seconds later it shows the end or final panel, schedules
 * an ad and, on a win, calls GameManager.LevelComplete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WelbeVo;

public class LevelManager : Singletone<LevelManager>
{
	public int numLives;
	public int currentScore;
	public int totalScore;
	private int totalScorePrev;
	public float currentTime;
	private PlayerStatus playerStatus;
	private TotalTimeCounter timeCounter;
	public GameObject spawnPoint;
	public GameObject endCheckpoint;
	private GameObject panelHUD;
	private GameObject panelPause;
	private GameObject panelEndGame;
	private GameObject panelFinishedGame;
	private bool levelComplete;
	
	public int crashCount = 1;
	
	void Start ()
	{
		// These lookups need a TimeCounter object, objects tagged EndPoint and Player, and a UI
		// Root whose Camera child holds the four panels. If one is missing, Find returns null and
		// this method throws.
		timeCounter = GameObject.Find("TimeCounter").GetComponent<TotalTimeCounter>();
		endCheckpoint = GameObject.FindGameObjectWithTag("EndPoint");
		currentTime = 0;
		currentScore = 0;
		totalScorePrev = GameManager.instance.totalScore;
		crashCount = 1;

		numLives = GameManager.instance.numLives;

		playerStatus = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStatus>();
		Transform panelRoot = GameObject.Find("UI Root").transform.Find("Camera");
		SetPanelPause(panelRoot.Find("PanelPause").gameObject);
		SetPanelHUD(panelRoot.Find("PanelControls").gameObject);
		SetPanelEndGame(panelRoot.Find("PanelEndGame").gameObject);
		SetPanelFinishedGame(panelRoot.Find("PanelFinishedGame").gameObject);
		Debug.Log ("World Selected: " + GameManager.instance.GetSelectedWorld() + " - Level Selected:" + GameManager.instance.GetSelectedLevel());
	}
	
	void Update ()
	{
		numLives = playerStatus.numLives;
		currentScore = playerStatus.currentScore;
		// The total before this race plus this race's score; for example 500 before and 120 now
		// gives 620.
		totalScore = totalScorePrev + currentScore;
		currentTime = timeCounter.GetTotalTimePlayed();
	}

	public string GetCurrentTime()
	{
		return timeCounter.GetFormattedTotalTimePlayed();
	}

	public PlayerStatus GetPlayerStatus()
	{
		return playerStatus;
	}
	
	public void SetPlayerStatus(PlayerStatus _status)
	{
		playerStatus = _status;
	}

	public bool IsLevelComplete()
	{
		return levelComplete;
	}

	public void EndGame(bool lose = false)
	{
		
		// The coroutine is started by name, with lose passed as its argument.
		StartCoroutine("StartEndGame", lose);
	}
	
	// Show endgame panel when the level is complete an save data
	IEnumerator StartEndGame(bool lose = false)
	{
		timeCounter.StopTimer();
		
		// The values saved here are the ones Update copied on the last frame.
		levelComplete = !lose;
		int world = GameManager.instance.GetSelectedWorld();
		GameManager.instance.currentScore[world] = currentScore;
		GameManager.instance.currentTime[world] = currentTime;
		GameManager.instance.SaveScoreTime();
		GameManager.instance.numLives = numLives;
		GameManager.instance.totalScore = totalScore;
		GameManager.instance.SavePlayerLives();
		GameManager.instance.SaveTotalScore();

		GetPanelHUD().SetActive(false);
		GetPanelPause().SetActive(false);
		
		yield return new WaitForSeconds(3);
		
		// The final panel appears only for a win on the last level of the last world. This test
		// must run before LevelComplete changes the selection.
		if(GameManager.instance.GetSelectedWorld() == GameManager.instance.numWorlds -1 && GameManager.instance.GetSelectedLevel() == GameManager.instance.levelsPerWorld && levelComplete){
			GetPanelFinishedGame().SetActive (true);
		}else{
			GetPanelEndGame().SetActive (true);
		}
		Invoke("ShowPubli", 0.75f);
		yield return new WaitForSeconds(0.5f);
		
		if(levelComplete)
		{
			// GameManager.LevelComplete schedules its own ad as well, so a win leads to two ad
			// calls.
			GameManager.instance.LevelComplete(currentScore, (int)currentTime);
		}
	}


	public Vector3 GetRespawnPosition()
	{
		return spawnPoint.transform.position;
	}

	public void ShowPubli()
	{
		PriledexUnit.Ads.ShowSkippableVideo();
	}
	public void SetPanelHUD(GameObject _panelHUD)
	{
		panelHUD = _panelHUD;
	}

	public GameObject GetPanelHUD()
	{
		return panelHUD;
	}

	public void SetPanelPause(GameObject _panelPause)
	{
		panelPause = _panelPause;
	}

	public GameObject GetPanelPause()
	{
		return panelPause;
	}

	public void SetPanelEndGame(GameObject _panelEndGame)
	{
		panelEndGame = _panelEndGame;
	}

	public void SetPanelFinishedGame(GameObject _panelFinishedGame)
	{
		panelFinishedGame = _panelFinishedGame;
	}

	public GameObject GetPanelEndGame()
	{
		return panelEndGame;
	}

	public GameObject GetPanelFinishedGame()
	{
		return panelFinishedGame;
	}
	

}
