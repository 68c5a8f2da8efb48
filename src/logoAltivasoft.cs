/*
 * Counts _timeStamp down by frame time and loads the main menu once it reaches zero.
 */
using UnityEngine;

public class logoAltivasoft : MonoBehaviour {

	public float _timeStamp;
	
	void Update () {
		_timeStamp -= Time.deltaTime;
		if(_timeStamp <= 0) {
			Application.LoadLevel((int)GameManager.Scenes.MainMenu);
		}
	}
}
