// Attach this script to the sprite to hide.
using UnityEngine;

public class ShowCollider : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Only the renderer is disabled, so the collider keeps working.
		GetComponent<SpriteRenderer>().enabled = false;
	}
}
