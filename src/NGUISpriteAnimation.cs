/*
 * Flashes a UISprite. Every speed seconds it swaps to sprite1, then after half of speed restores
 * the name captured in Start; with speed 2 it shows sprite1 for 1 s of every 2 s.
 */
using UnityEngine;
using System.Collections;

public class NGUISpriteAnimation : MonoBehaviour {
	public string sprite1 = string.Empty;
	public float speed = 2.0f;
	private string sprite0;
	private UISprite mySprite;

	// Use this for initialization
	void Start () {
		mySprite = GetComponent<UISprite>();
		sprite0 = mySprite.spriteName;
		InvokeRepeating("PlayAnimtionOnce",speed,speed);
	}
	
	private void PlayAnimtionOnce(){
		StartCoroutine(ChangeSprite());
	}
	
	private IEnumerator ChangeSprite(){
		mySprite.spriteName = sprite1;
		mySprite.MarkAsChanged();
		yield return new WaitForSeconds(speed * 0.5f);
		mySprite.spriteName = sprite0;
		mySprite.MarkAsChanged();
	}
}
