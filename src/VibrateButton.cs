/*
 * Vibration toggle. Start reads Singleton's vibrate flag, and each release flips it, saves it and
 * redraws the button. ChangeVibrateSprite sets the sprite, all four UIButton state sprites and the
 * default color together, so hover or press states show the same image.
 */
using UnityEngine;

public class VibrateButton : MonoBehaviour {
	private UISprite vibrateSprite;
	private UIButton myButton;
	private bool isActive;
	
	// Use this for initialization
	void Start () {
		vibrateSprite = GetComponent<UISprite>();
		myButton = GetComponent<UIButton>();
		isActive = Singleton.instance.vibrate;
		ChangeVibrateSprite();
	}
	
	void OnPress (bool isPressed){
		if (enabled && !isPressed) {
			isActive = !isActive;
			Singleton.instance.SetVibration(isActive);
			Singleton.instance.SaveVibrateOption();
			ChangeVibrateSprite();
		}
	}
	
	private void ChangeVibrateSprite(){
		vibrateSprite.color = (isActive) ? Color.white : Color.gray;
		vibrateSprite.spriteName = (isActive) ? "vibracionOn" : "vibracionOff";
		vibrateSprite.MarkAsChanged();
		myButton.defaultColor = (isActive) ? Color.white : Color.gray;
		myButton.normalSprite = (isActive) ? "vibracionOn" : "vibracionOff";
		myButton.hoverSprite = (isActive) ? "vibracionOn" : "vibracionOff";
		myButton.pressedSprite = (isActive) ? "vibracionOn" : "vibracionOff";
		myButton.disabledSprite = (isActive) ? "vibracionOn" : "vibracionOff";
	}
}
