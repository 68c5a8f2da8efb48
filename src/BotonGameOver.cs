/*
 * Game-over panel button of type Continue or MainMenu. On enable, MainMenu requests an
 * interstitial, and Continue is relabeled "Retry" when the level was not completed. After a
 * completed level, the MainMenu button tells SoundManager to stop the music and play the victory
 * tune. On release, a failed level first resets save data; then Continue reloads the selected
 * level's scene after short delays, or MainMenu loads the menu.
 */
using UnityEngine;
using System.Collections;

public class BotonGameOver : MonoBehaviour {

	public enum typeButton { Continue, MainMenu}
	public typeButton TypeButton;
	
	void OnEnable(){
		if (TypeButton == typeButton.MainMenu) {
			WelbeVo.PriledexUnit.Ads.ShowInterstitial();
		}
		if (!LevelManager.instance.IsLevelComplete()) {
			if (TypeButton == typeButton.Continue) {
				this.GetComponentInChildren<UILabel>().text = "Retry";
			}
		}
		else{
			if(TypeButton == typeButton.MainMenu) {
				GameObject MyMusicManager = GameObject.Find("SoundManager");
				MyMusicManager.SendMessage("StopMusic");
				MyMusicManager.SendMessage("PlayVictory");
			}
		}
			
	}
	
	void OnPress (bool isPressed){
		if (enabled) {
			if (!isPressed){
				if(!LevelManager.instance.IsLevelComplete()){
					// This runs before either branch, so a Retry also starts from the data
					// ResetSaveData_New leaves.
					GameManager.instance.ResetSaveData_New();
				}
				if(TypeButton == typeButton.Continue){
					Invoke("PlayGame",0.1f);
				}
				else if(TypeButton == typeButton.MainMenu){
					Application.LoadLevel((int)GameManager.Scenes.MainMenu);
				}
			}
		}
	}

	
	private void PlayGame(){
		int selectedWorld = GameManager.instance.GetSelectedWorld();
		int selectedLevel = GameManager.instance.GetSelectedLevel();
		int numScene = GameManager.instance.GetNumSceneByLevel(selectedLevel);
		
		Debug.Log("Playing - W: " + selectedWorld + ", L: " + selectedLevel + " selected. Loading scene number: " + numScene);
		StartCoroutine("LoadSelectedLevel",numScene);
	}
	
	private IEnumerator LoadSelectedLevel(int _numScene){
		yield return new WaitForSeconds(.5f);
		Application.LoadLevel(_numScene);
	}
}
