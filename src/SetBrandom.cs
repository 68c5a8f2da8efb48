/*
 * Marker that blinks and sits 50 units above the selected level button. Start begins a blink with
 * no time limit and refreshes the position every 0.1 s, finding the button by a name built from
 * GameManager's selected world and level. CancelBlink cuts the remaining blink to 1.35 s, after
 * which alpha returns to 1.
 */
using UnityEngine;

public class SetBrandom : MonoBehaviour {
	private int world;
	private int level;
	public float blinkSpeed = 10.0f;
	private GameObject buttonLevel;
	private float blinkTimer;
	private float internalBlinkSpeed;
	private UISprite mySR;

	void Start () {
		mySR = GetComponent<UISprite>();
		ActivateBlinkEffect(float.MaxValue);
		InvokeRepeating("UpdateBrandom", 0.0f, 0.1f);
	}

	public void CancelBlink(){
		blinkTimer = 1.35f;
	}
	
	void Update () {
		if (blinkTimer > 0) {
			BlinkEffect();
		}
	}
	
	private void UpdateBrandom(){
		// The stored world is zero-based, so adding 1 and clamping to 1–5 gives names such as
		// "W1Lvl3", matching LevelButton's naming.
		world = GameManager.instance.GetSelectedWorld() + 1;
		world = Mathf.Clamp(world,1,5);
		level = GameManager.instance.GetSelectedLevel();
		
		buttonLevel = GameObject.Find("W"+world+"Lvl"+level);
		
		transform.localPosition = buttonLevel.transform.localPosition + new Vector3(0,50,0);
	}
	
	private void ActivateBlinkEffect(float _time){
		blinkTimer = _time;
		internalBlinkSpeed = 0.0f;
	}
	
	private void BlinkEffect(){
		Color tempColor = mySR.color;
		blinkTimer -= Time.deltaTime;
		internalBlinkSpeed += Time.deltaTime * blinkSpeed;
		if(blinkTimer < 0){
			tempColor.a = 1.0f;
			mySR.color = tempColor;
			blinkTimer = 0;
		}else{
			// PingPong sweeps alpha between 0 and 1; at blinkSpeed 10 a full fade out and back
			// takes 0.2 s.
			tempColor.a = Mathf.PingPong(internalBlinkSpeed, 1.0f);
			mySR.color = tempColor;
		}
	} 
}
