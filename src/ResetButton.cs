/*
 * On release, erases all PlayerPrefs, then reloads Singleton's values and resets GameManager's
 * save data.
 */
using UnityEngine;

public class ResetButton : MonoBehaviour {
	void OnPress (bool isPressed){
		if (enabled) {
			if (!isPressed){
				PlayerPrefs.DeleteAll();
				Singleton.instance.ReadValues();
				GameManager.instance.ResetSaveData();
			}
		}
	}
}
