/*
 * Turns the chosen input scheme into horizontal, vertical and brake values, read through
 * GetHorizontal, GetVertical and GetBrake. Start shows only the on-screen controls that scheme
 * uses. FixedUpdate samples once per physics step. PC reads the keyboard axes and Jump, and
 * Acelerometer reads scaled tilt with a dead zone. Joystick reads the clamped wheel, and the
 * on-screen buttons give 0 or 1.
 */
using UnityEngine;

public class SelectInput : MonoBehaviour {

	public enum InputTypes{
		PC,
		Acelerometer,
		Joystick
	}
	public InputTypes UserInput;

	public GameObject Acel_Object;
	public Joystick AcelButton;
	public Joystick BrakeButton;

	public GameObject Joystick_Object;
	public Joystick WheelJoystick;
	public Joystick AcelButton1;
	public Joystick BrakeButton1;


	public float keyboardDeadZone = 0.1f;
	public float accelDeadZone = 0.001f;
	public float accelSensitivity = 0.2f;
	public float joystickSensitivity = 0.5f;
	private float horizontalAxis;
	private float verticalAxis;
	private float brake;


	public float GetHorizontal(){
		return this.horizontalAxis;
	}
	public float GetVertical(){
		return this.verticalAxis;
	}
	public float GetBrake(){
		return this.brake;
	}

	void Start() {

		switch (UserInput) {
		case InputTypes.PC:
			this.Acel_Object.SetActive(false);
			this.Joystick_Object.SetActive(false);
			break;
		case InputTypes.Acelerometer:
			this.Acel_Object.SetActive(true);
			this.Joystick_Object.SetActive(false);
			break;
		case InputTypes.Joystick:
			this.Acel_Object.SetActive(false);
			this.Joystick_Object.SetActive(true);
			break;
		}
	}

	void FixedUpdate() {
		switch (UserInput) {
		case InputTypes.PC:
			verticalAxis = Input.GetAxis("Vertical");
			horizontalAxis = Input.GetAxis("Horizontal");
			brake = Input.GetButton("Jump")?1:0;
			break;
		case InputTypes.Acelerometer:
			Vector3 mov = Input.acceleration * accelSensitivity;
			// Tilt is scaled before the dead-zone test: with sensitivity 0.2, a raw x of 0.004
			// becomes 0.0008, under 0.001, so the axis reads 0.
			if(mov.x > accelDeadZone || mov.x < -accelDeadZone){
				horizontalAxis = mov.x;
			}
			else{
				horizontalAxis = 0.0f;
			}
			verticalAxis = AcelButton.IsFingerDown()?1:0;
			brake = BrakeButton.IsFingerDown()?1:0;
			break;
		case InputTypes.Joystick:
			// With sensitivity 0.5 a wheel x of 1 gives 0.5; the clamp keeps any result within -1
			// to 1.
			horizontalAxis = Mathf.Clamp(WheelJoystick.position.x * joystickSensitivity,-1,1);
			verticalAxis = AcelButton1.IsFingerDown()?1:0;
			brake = BrakeButton1.IsFingerDown()?1:0;
			break;
		}
	}
}
