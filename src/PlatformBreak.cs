using UnityEngine;
using System.Collections;

public class PlatformBreak : MonoBehaviour {
	private int internalColCount;
	public GameObject breakPrefab;
	private float destroyTime = 0.1f;

	/// <summary>
	/// Each Player hit starts a coroutine; several hits within 0.1 s spawn several break effects.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.collider.tag == "Player")
		{
		    StartCoroutine(DestroyPlatform());
		}
	}

	IEnumerator DestroyPlatform(){
		yield return new WaitForSeconds(destroyTime);
		Instantiate(breakPrefab,transform.position,Quaternion.identity);
		// Destroys the grandparent, so this script must sit two levels below the platform root.
		DestroyObject(transform.parent.transform.parent.gameObject);
	}
}
