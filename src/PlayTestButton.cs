/*
 * Loads the main menu scene when a press is released.
 */
using UnityEngine;

public class PlayTestButton : MonoBehaviour {

	void OnPress (bool isPressed){
		if (enabled) {
			if (!isPressed){
				Application.LoadLevel((int)GameManager.Scenes.MainMenu);
			}
		}
	}
}
