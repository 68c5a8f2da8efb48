/*
 * Pickup trigger that acts only when an object tagged Player enters. By PickupType it sends the
 * player AddScore with 10, AddLive, or AddLive plus ChangeToSuperBrandom, and plays the coin
 * sound. It then destroys the pickup's parent object.
 */
using UnityEngine;

public class PickupDetector : MonoBehaviour {
	public enum pickupType {Coin, SuperBrandon, ExtraLife}
	public pickupType PickupType;
	private int scoreValue = 10;
	private SoundPlayer mySoundPlayer;

	void Start () {
		mySoundPlayer = GameObject.Find("SoundManager").GetComponent<SoundPlayer>();
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player") {
			switch(PickupType){
				case pickupType.Coin:
					other.gameObject.SendMessage ("AddScore", scoreValue);
					mySoundPlayer.PlayCoin();
					break;
				case pickupType.SuperBrandon:
					other.gameObject.SendMessage ("AddLive");
					other.gameObject.SendMessage ("ChangeToSuperBrandom");
					mySoundPlayer.PlayCoin();
					break;
				case pickupType.ExtraLife:
					other.gameObject.SendMessage ("AddLive");
					mySoundPlayer.PlayCoin();
					break;
			}
			// The parent is destroyed rather than this object, so the whole pickup hierarchy goes
			// at once.
			DestroyObject(transform.parent.gameObject);
		}
	}
}
