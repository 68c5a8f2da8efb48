/*
 * When an object tagged Player enters this trigger, moves the player back to the SpawnPoint object
 * and moves the main camera's x to match.
 */
using UnityEngine;

public class GoalDetectorMainMenu : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player")
		{

			other.transform.position = GameObject.Find("SpawnPoint").transform.position;
			// Only x is copied, so the camera keeps its own height and depth.
			Vector3 newCameraPosition = Camera.main.transform.position;
			newCameraPosition.x = other.transform.position.x;
			
			Camera.main.transform.position = newCameraPosition;

		}
	}
}
