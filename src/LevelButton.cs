/*
 * Level-select button whose GameObject name encodes its world and level. Start parses the name and
 * compares it with GameManager's unlocked world and level. Earlier levels get the Level_Done
 * sprite and the current one gets Level, both with the collider enabled; later levels keep their
 * inspector look. On release, an unlocked button stores the selection and saves it, then
 * broadcasts CancelBlink and loads the level's scene after 1.5 s.
 */
using UnityEngine;
using System;
using System.Collections;

public class LevelButton : MonoBehaviour {
	public int world = 1;
	public int level = 1;
	private UISprite mySprite;
	private UIButton myButton;
	private UILabel msgLoading;

	// Use this for initialization
	void Start () {
		if(msgLoading == null){
			msgLoading = GameObject.Find("LabelMsgLoading").GetComponent<UILabel>();
		}

		mySprite = GetComponent<UISprite>();
		myButton = GetComponent<UIButton>();
		
		// The fields still hold inspector values here, so the ad check reads the name: only the
		// first level's button asks for the interstitial.
		if(gameObject.name == "W1Lvl1"){
			WelbeVo.PriledexUnit.Ads.ShowInterstitial();
		}

		// Names follow a pattern like "W1Lvl3": character 1 is the world, stored zero-based ("1"
		// becomes 0), and character 5 is the level (3). Only single digits are read.
		world = Convert.ToInt32(gameObject.name.Substring(1,1))-1;
		level = Convert.ToInt32(gameObject.name.Substring(5,1));
		
		if(world < GameManager.instance.GetWorld())
		{
			mySprite.spriteName = "Level_Done";
			mySprite.MarkAsChanged();
			myButton.normalSprite = "Level_Done";
			myButton.hoverSprite = "Level_Done";
			myButton.pressedSprite = "Level_Done";
			myButton.disabledSprite = "Level_Done";
			GetComponent<Collider2D>().enabled = true;
		}
		else if(world == GameManager.instance.GetWorld())
		{
			if(level < GameManager.instance.GetLevel())
			{
				mySprite.spriteName = "Level_Done";
				mySprite.MarkAsChanged();
				myButton.normalSprite = "Level_Done";
				myButton.hoverSprite = "Level_Done";
				myButton.pressedSprite = "Level_Done";
				myButton.disabledSprite = "Level_Done";
				GetComponent<Collider2D>().enabled = true;
			}
			else if(level == GameManager.instance.GetLevel())
			{
				mySprite.spriteName = "Level";
				mySprite.MarkAsChanged();
				myButton.normalSprite = "Level";
				myButton.hoverSprite = "Level";
				myButton.pressedSprite = "Level";
				myButton.disabledSprite = "Level";
				GetComponent<Collider2D>().enabled = true;
			}
		}
		mySprite.color = Color.white;
	}
	
	void OnPress (bool isPressed){
		if (enabled) {
			if (!isPressed){
				// Start's unlock rule is rechecked here: an earlier world passes, and so does the
				// same world with a level at or before the current one.
				if (world < GameManager.instance.GetWorld() || (world == GameManager.instance.GetWorld() && level <= GameManager.instance.GetLevel())) {
					Debug.Log("W: " + world + ", L: " + level + " selected.");
					GameManager.instance.SetSelectedWorld(world);
					GameManager.instance.SetSelectedLevel(level);
					Invoke("PlayGame",0.1f);
				}
				else{
					Debug.Log("W: " + world + ", L: " + level + " IS BLOCKED.");
				}
			}
		}
	}

	
	private void PlayGame(){
		int selectedWorld = GameManager.instance.GetSelectedWorld();
		int selectedLevel = GameManager.instance.GetSelectedLevel();
		int numScene = GameManager.instance.GetNumSceneByLevel(selectedLevel);

		msgLoading.GetComponent<UILabel>().enabled = true;
		GameManager.instance.SaveData();
	
		Debug.Log("Playing - W: " + selectedWorld + ", L: " + selectedLevel + " selected. Loading scene number: " + numScene);
		StartCoroutine("LoadSelectedLevel",numScene);
	}
	
	private IEnumerator LoadSelectedLevel(int _numScene){
		// Objects under the grandparent that handle CancelBlink, such as SetBrandom, cut their
		// blink short during the 1.5 s wait.
		transform.parent.parent.BroadcastMessage("CancelBlink");
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel(_numScene);
	}
}
