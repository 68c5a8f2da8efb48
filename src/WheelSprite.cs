/*
 * Rotates the steering-wheel image each frame from the horizontal input: 0.5 with maxRotationAngle
 * 80 gives z = -40 degrees.
 */
using UnityEngine;

public class WheelSprite : MonoBehaviour {

	public NGUI_SelectInput WheelJoystick;

	private float wheelvalue;
	public float maxRotationAngle = 80f;

	void Update () {
		wheelvalue = WheelJoystick.GetHorizontal();
		Vector3 selEuler = transform.eulerAngles;
		selEuler.z = -wheelvalue * maxRotationAngle;
		transform.eulerAngles = selEuler;
	}
}
