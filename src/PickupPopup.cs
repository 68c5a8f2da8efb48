using UnityEngine;
using System.Collections;

public class PickupPopup : MonoBehaviour {
	private bool pickupCreated = false;
	public GameObject popupPrefab;
	private float popupTime = 0.1f;

	/// <summary>
	/// The flag is set on the first hit, so later hits within the delay start no other popup.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll) {
		if (pickupCreated)
		{
			return;
		}
		if(coll.collider.tag == "Player")
		{
			pickupCreated = true;
			StartCoroutine(Popup());
		}
	}

	IEnumerator Popup(){
		yield return new WaitForSeconds(popupTime);
		Instantiate(popupPrefab,transform.position + new Vector3(0,1.5f,0),Quaternion.identity);
		// This object's grandparent, the platform root, must handle MovePlatformPickup.
		transform.parent.transform.parent.gameObject.SendMessage("MovePlatformPickup");
	}
}
