/*
 * Pause-menu button. Enabling it sets timeScale to 0 and hides the HUD, and the MainMenu button
 * also requests an interstitial. Releasing it sets timeScale back to 1 before it resumes and shows
 * the HUD, reloads the current level or loads the main menu.
 */
using UnityEngine;

public class BotonMenuPause : MonoBehaviour {

	public enum typeButton { Resume, Restart, MainMenu}
	public typeButton TypeButton;
	
	void OnEnable(){
		Time.timeScale = 0;
		LevelManager.instance.GetPanelHUD().SetActive(false);

		if(TypeButton == typeButton.MainMenu)
			WelbeVo.PriledexUnit.Ads.ShowInterstitial();

	}
	
	void OnPress (bool isPressed){
		if (enabled) {
			if (!isPressed){
				Time.timeScale = 1;
				switch (TypeButton){
				case typeButton.Resume:
					LevelManager.instance.GetPanelHUD().SetActive(true);
					transform.parent.gameObject.SetActive(false);
					break;
				case typeButton.Restart:
					Application.LoadLevel(Application.loadedLevel);
					break;
				case typeButton.MainMenu:
					Application.LoadLevel((int)GameManager.Scenes.MainMenu);
					break;
				}
			}
		}
	}
}
