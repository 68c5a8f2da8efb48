/*
 * Fills one game-over label, chosen by TypeLabel, from GameManager or LevelManager in Start. Only
 * the TotalScore label keeps polling in Update, rewriting its text when totalScore changes.
 */
using UnityEngine;

public class GameOverLavelsUpdater : MonoBehaviour {
	public enum typeLabel {Lives, TotalScore, LocalScore, LvlTime}
	public typeLabel TypeLabel;
	private UILabel myLabel;
	/// <summary>
	/// Last total shown on the label; Update compares against it so the text is rebuilt only when
	/// the score moves.
	/// </summary>
	private int scoreInit;


	void Start () {
		myLabel = GetComponent<UILabel>();
		scoreInit = GameManager.instance.totalScore;
	
		switch(TypeLabel)
		{
		case typeLabel.Lives: myLabel.text = "Lives: " + GameManager.instance.numLives.ToString();
			break;
		case typeLabel.TotalScore: myLabel.text = "Score: " + scoreInit.ToString();
			break;
		case typeLabel.LocalScore: myLabel.text = "LvlScore: " + LevelManager.instance.currentScore.ToString();
			break;
		case typeLabel.LvlTime: myLabel.text = "Time: " + FormatTime(LevelManager.instance.currentTime);
			break;
		default:
			break;
		}
	}
	
	void Update () {
		if (TypeLabel == typeLabel.TotalScore) {
			if(scoreInit != GameManager.instance.totalScore)
			{
				scoreInit = GameManager.instance.totalScore;
				myLabel.text = "Score: " + scoreInit.ToString();
			}
		}
	}
	
	/// <summary>
	/// Splits seconds into whole minutes and leftover seconds, both zero-padded. 125.7 gives 125.7
	/// / 60 = 2 minutes and 125 % 60 = 5 seconds, so "02:05".
	/// </summary>
	private string FormatTime(float time){
		int minutes = (int)(time / 60);
		int seconds = (int)time % 60;
		string formatedTime = string.Format("{0:00}:{1:00}", minutes, seconds);
		return formatedTime;
	} 
}
