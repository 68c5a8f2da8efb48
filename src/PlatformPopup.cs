using UnityEngine;
using System.Collections;

/// <summary>
/// On the popup platform's root: bumps the platform when its pickup pops out.
/// </summary>
public class PlatformPopup : MonoBehaviour {
	private float bumpHeight = 0.25f;
	private float bumpTime = 0.1f;

	public void MovePlatformPickup(){
		StartCoroutine(Bump());
	}

	IEnumerator Bump(){
		transform.position += new Vector3(0, bumpHeight, 0);
		yield return new WaitForSeconds(bumpTime);
		transform.position -= new Vector3(0, bumpHeight, 0);
	}
}
