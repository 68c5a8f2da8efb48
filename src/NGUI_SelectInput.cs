/*
 * Reads steering, throttle, fire and brake each frame from one of four sources: keyboard axes,
 * device tilt, an on-screen joystick, or on-screen direction buttons. Other scripts read the
 * results through the Get methods. Start picks the source, from the Singleton settings when one
 * exists, and shows only the matching on-screen control panel. Update then refreshes the private
 * axis and button fields for that source alone. Horizontal and vertical values are kept between
 * frames because the joystick and button modes ease toward their targets rather than jumping.
 */
using UnityEngine;

public class NGUI_SelectInput : MonoBehaviour {

	/// <summary>
	/// Must keep the same member order as Singleton.InputTypes, because Start converts between the
	/// two by casting the underlying integer.
	/// </summary>
	public enum InputTypes
	{
		PC,
		Acelerometer,
		Joystick,
		SideButtons
	}
	[Comment ("Opciones del Generales", "Propiedades del control tactil", "Color.magenta", 5)]
	public int Comment0;
	public InputTypes UserInput;

	[Comment ("Opciones del Acelerometro", "Propiedades de los botones usando el acelerometro", "Color.magenta", 5)]
	public int Comment1;
	public GameObject Acel_Object;
	public NGUI_Button FireButton;
	public NGUI_Button BrakeButton;

	[Comment ("Opciones del Volante", "Propiedades de los botones usando el volante", "Color.magenta", 5)]
	public int Comment2;
	public GameObject Joystick_Object;
	public UIJoystick WheelJoystick;
	public NGUI_Button FireButton1;
	public NGUI_Button BrakeButton1;

	[Comment ("Opciones de los botones laterales", "Propiedades de los botones usando los botones laterales", "Color.magenta", 5)]
	public int Comment3;
	public GameObject SideButtons_Object;
	public NGUI_Button upButton;
	public NGUI_Button downButton;
	public NGUI_Button rightButton;
	public NGUI_Button leftButton;
	public NGUI_Button FireButton2;
	public NGUI_Button BrakeButton2;
	
	/// <summary>
	/// Smoothed axis values carried from frame to frame; the Aux fields hold the raw target for the
	/// current frame in joystick and button modes.
	/// </summary>
	private float horizontalAxis;
	private float	horizontalAxisAux;
	private float	verticalAxis;
	private float	verticalAxisAux;
	private float brake;
	private float fire;

	[HideInInspector]
	public float keyboardDeadZone = 0.1f;
	public float accelDeadZone = 0.001f;
	public float accelSensitivity = 4f;
	public float joystickSensitivity = 2f;
	public float joystickResponse = 3f;
	/// <summary>
	/// Half-width, per axis, of the zone around zero that GetHorizontal and GetVertical report as
	/// 0.
	/// </summary>
	public Vector2 deathZone = new Vector2(0.1f, 0.1f);

	[Label("Button Sensivity", "Velocidad de actualizacion del valor del boton al pulsarlo. Se usa porque internamente se hace una interpolacion en vez de asignar valores 1/-1 directamente al pulsar el boton. Si es cero, se ignora.", "Color.blue", true)]
	public float buttonSensivity = 4;

	#region Public Methods
	public float GetHorizontal() {
		
		// Values strictly inside (-deathZone.x, deathZone.x) become 0: with 0.1, an axis of 0.05
		// or -0.09 returns 0 while -0.2 returns -0.2. This also zeroes the small tail left while
		// smoothed input decays toward 0.
		float horizontal = horizontalAxis;
		if (horizontal >= 0 && horizontal < deathZone.x)
			horizontal = 0;
		else if (horizontal > -deathZone.x && horizontal <= 0)
			horizontal = 0;

		return horizontal;
	}

	public float GetVertical() {
	
		// Same dead-zone rule as GetHorizontal, using deathZone.y.
		float vertical = verticalAxis;
		if (vertical >= 0 && vertical < deathZone.y)
			vertical = 0;
		else if (vertical > -deathZone.y && vertical <= 0)
			vertical = 0;

		return vertical;
	}

	public float GetBrake() {

		return brake;
	}

	public float GetFire() {

		return fire;
	}
	#endregion

	#region MonoBehaviour Functions
	void Start () {

		// Without a Singleton the inspector values are used as they are; in testing mode keyboard
		// input is forced and the stored sensitivities are not applied.
		if (Singleton.instance != null) {

			if (Singleton.instance.isTesting) {
				UserInput = InputTypes.PC;
			} else {
				// Cast by integer value between the two separate InputTypes enums.
				UserInput = (InputTypes)Singleton.instance.userInputChoice;
				accelSensitivity 	= Singleton.instance.acelerometerSensivity;
				joystickSensitivity = Singleton.instance.wheelSensivity;
			}
		}

		// PC hides all three touch panels; each other mode shows exactly its own panel.
		switch (UserInput)
		{
			case InputTypes.PC:
				Acel_Object.SetActive (false);
				SideButtons_Object.SetActive (false);
				Joystick_Object.SetActive (false);
				break;
			case InputTypes.Acelerometer:
				Acel_Object.SetActive (true);
				SideButtons_Object.SetActive (false);
				Joystick_Object.SetActive (false);
				break;
			case InputTypes.Joystick:
				Acel_Object.SetActive (false);
				SideButtons_Object.SetActive (false);
				Joystick_Object.SetActive (true);
				break;
			case InputTypes.SideButtons:
				Acel_Object.SetActive (false);
				SideButtons_Object.SetActive (true);
				Joystick_Object.SetActive (false);
				break;
		}
	}
	
	void Update () {
				
		switch (UserInput)
		{
			case InputTypes.PC:
				verticalAxis 	= Input.GetAxis ("Vertical");
				horizontalAxis 	= Input.GetAxis ("Horizontal");
				brake = Input.GetButton ("Jump") ? 1 : 0;
				fire = Input.GetButton ("Fire1") ? 1 : 0;
				
				break;
			
			case InputTypes.Acelerometer:
				// Normalizing keeps only the direction of the tilt; multiplying by the sensitivity
				// lets a partial tilt reach full input, e.g. x = 0.3 times 4 gives 1.2, which the
				// clamp below cuts to 1.
				Vector3 acc = Input.acceleration.normalized * accelSensitivity;

				// Readings within plus or minus accelDeadZone count as no tilt.
				horizontalAxis 	= (acc.x > accelDeadZone || acc.x < -accelDeadZone) ? acc.x : 0;	// take x value as the horizontal axis
				horizontalAxis 	= Mathf.Clamp (horizontalAxis, -1f, 1f);			// always clamp the value to [-1,1]

				verticalAxis 	= (acc.y > accelDeadZone || acc.y < -accelDeadZone) ? acc.y : 0;			// take y value as the vertical axis (for throttle and reverse)
                verticalAxis = Mathf.Clamp(verticalAxis, -1.0f, 1.0f);			// always clamp the value to [-1,1]

				// Acelerometer Buttons
                fire = FireButton.isBeingPressed ? 1 : 0;
                brake = BrakeButton.isBeingPressed ? 1 : 0;		// the brake is 1 while pressing and 0 when not 

                // Holding brake cancels tilt throttle and reverse in this mode.
                if (brake == 1) {
					verticalAxis = 0f;
                }
				
				break;

			case InputTypes.Joystick:

				// The scaled stick position, clamped to [-1,1], is the target; with sensitivity 2
				// a half-pushed stick already gives full input.
				horizontalAxisAux = Mathf.Clamp(WheelJoystick.joyStickPosX * joystickSensitivity, -1f, 1f); 
				// Lerp closes a fraction joystickResponse * deltaTime of the remaining gap each
				// frame: at 3 and 60 fps that is 0.05, about 5% per frame; zero or negative
				// response jumps straight to the target.
				if (joystickResponse > 0) {
					horizontalAxis = Mathf.Lerp(horizontalAxis, horizontalAxisAux, joystickResponse * Time.deltaTime);
				} else {
					horizontalAxis = horizontalAxisAux;
				}
				verticalAxisAux 	= Mathf.Clamp(WheelJoystick.joyStickPosY * joystickSensitivity, -1f, 1f);
				if (joystickResponse > 0) {
					verticalAxis = Mathf.Lerp(verticalAxis, verticalAxisAux, joystickResponse * Time.deltaTime);
				} else {
					verticalAxis = verticalAxisAux;
				}

				// Wheel Buttons
				fire = FireButton1.isBeingPressed ? 1 : 0;
				brake = BrakeButton1.isBeingPressed ? 1 : 0;
				
				break;

            case InputTypes.SideButtons:

                horizontalAxisAux = 0f;
                // Right wins over left, and up over down, when both of a pair are held, since only
                // the first pressed button of each pair counts.
                if (rightButton.isBeingPressed) {
					horizontalAxisAux += 1;
                } else if (leftButton.isBeingPressed){
					horizontalAxisAux -= 1;
				}

				verticalAxisAux = 0f;
                if (upButton.isBeingPressed) {
                    verticalAxisAux += 1;
                } else if (downButton.isBeingPressed) {
					verticalAxisAux -= 1;
				}

				// Smoothing works as in joystick mode, with buttonSensivity as the rate; zero or
				// below uses the raw button value.
				if (buttonSensivity > 0) {

					horizontalAxis = Mathf.Lerp (horizontalAxis, horizontalAxisAux, buttonSensivity * Time.deltaTime);
					// Lerp only approaches its target, so while a button is held the axis is
					// snapped to exactly plus or minus 1 once within 0.1 of it; after release
					// there is no snap, and the dead zone in the Get methods hides the small
					// remaining value.
					if (horizontalAxisAux != 0f && (1 - Mathf.Abs (horizontalAxis) < 0.1f)) {
	                	horizontalAxis = horizontalAxis < 0f ? -1 : 1;
            		}
					verticalAxis = Mathf.Lerp (verticalAxis, verticalAxisAux, buttonSensivity * Time.deltaTime);
					if (verticalAxisAux != 0f && (1 - Mathf.Abs (verticalAxis) < 0.1f)) {
	                	verticalAxis = verticalAxis < 0f ? -1 : 1;
            		}
				} else {
					horizontalAxis = horizontalAxisAux;
					verticalAxis = verticalAxisAux;
				}
                // Side Buttons
                fire = FireButton2.isBeingPressed ? 1 : 0;
                brake = BrakeButton2.isBeingPressed ? 1 : 0;

                break;
		}
	}
	#endregion
}
