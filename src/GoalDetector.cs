/*
 * When an object tagged Player enters this trigger, plays the coin sound and destroys this
 * object's parent, removing the whole pickup.
 */
using UnityEngine;

public class GoalDetector : MonoBehaviour {
	
	private SoundPlayer mySoundPlayer;
	
	// Use this for initialization
	void Start () {
		// The sound player is found once by object name; OnTriggerEnter2D relies on it being set.
		mySoundPlayer = GameObject.Find("SoundManager").GetComponent<SoundPlayer>();
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player")
		{
			mySoundPlayer.PlayCoin();
			DestroyObject(transform.parent.gameObject);

		}
	}

}
