using UnityEngine;

// NGUI class to show the OnPress function. This could be triggered by a Button/Image.

public class NGUI_Button : MonoBehaviour {

	[HideInInspector]
	public bool isBeingPressed = false;

	/// <summary>
	/// This sentinel means no touch owns the button.
	/// </summary>
	private int mTouchID = -123456;

	void OnPress (bool isDown)
	{
		// A release only counts for the touch that pressed, so another finger lifting doesn't
		// clear the flag.
		if (isDown) 
		{
			mTouchID = UICamera.currentTouchID;
			isBeingPressed = true;

		} else if (!isDown && mTouchID == UICamera.currentTouchID) 
		{

			mTouchID = -123456;
			isBeingPressed = false;
		}
	}
}
