using UnityEngine;
using System.Collections;

public class PlatformBreak : MonoBehaviour {
	private int internalColCount;
	public GameObject breakPrefab;
	private float destroyTime = 0.1f;

	/// <summary>
	/// The first Player hit starts the break; later hits within 0.1 s are counted and start nothing.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.collider.tag == "Player" && internalColCount++ == 0)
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
