/*
 * Options buttons for picking a control scheme. An ACELEROMETER, WHEEL or SIDE_BUTTONS button
 * colors its label green when Singleton's userInputChoice matches it, and white otherwise.
 * MAIN_MENU is white and only loads the menu. Pressing a scheme button stores and saves the
 * choice, then broadcasts SelectionChanged from its grandparent so the buttons under it recolor.
 */
using UnityEngine;

public class BotonesOpciones : MonoBehaviour {

	public enum TipoBoton{
		ACELEROMETER,
		WHEEL,
		SIDE_BUTTONS,
		MAIN_MENU
	}

	/// <summary>
	/// With this default, a button left unset in the inspector acts as the main-menu button and
	/// never turns green.
	/// </summary>
	public TipoBoton tipo = TipoBoton.MAIN_MENU;

	/// <summary>
	/// Filled in Start from the first child UILabel, so SelectionChanged relies on Start having
	/// run.
	/// </summary>
	private UILabel label;

	// Use this for initialization
	void Start () {
		label = gameObject.GetComponentInChildren<UILabel> ();

		switch (tipo) {
		case TipoBoton.ACELEROMETER:
			if(Singleton.instance.userInputChoice == Singleton.InputTypes.Acelerometer)
			{
				label.color = Color.green; 
			}
			else
			{
				label.color = Color.white; 
			}
			break;
		case TipoBoton.WHEEL:
			if(Singleton.instance.userInputChoice == Singleton.InputTypes.Joystick)
			{
				label.color = Color.green; 
			}
			else
			{
				label.color = Color.white; 
			}
			break;
		case TipoBoton.SIDE_BUTTONS:
			if(Singleton.instance.userInputChoice == Singleton.InputTypes.SideButtons)
			{
				label.color = Color.green; 
			}
			else
			{
				label.color = Color.white; 
			}
			break;
		default:
			label.color = Color.white; 
			break;
		}
	}
	
	void OnPress (bool isPressed){
		if (enabled) {
			if (!isPressed){
				switch (tipo) {
				case TipoBoton.ACELEROMETER:
					Singleton.instance.userInputChoice = Singleton.InputTypes.Acelerometer;
					Singleton.instance.SaveControlType(); 
					// The broadcast also reaches this button, so the old choice turns white and
					// the new one green in the same call.
					transform.parent.parent.BroadcastMessage("SelectionChanged");
					break;
				case TipoBoton.WHEEL:
					Singleton.instance.userInputChoice = Singleton.InputTypes.Joystick;
					Singleton.instance.SaveControlType();
					transform.parent.parent.BroadcastMessage("SelectionChanged");
					break;
				case TipoBoton.SIDE_BUTTONS:
					Singleton.instance.userInputChoice = Singleton.InputTypes.SideButtons;
					Singleton.instance.SaveControlType();
					transform.parent.parent.BroadcastMessage("SelectionChanged");
					break;
				case TipoBoton.MAIN_MENU:
					Application.LoadLevel((int)GameManager.Scenes.MainMenu);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Uses the same mapping as Start, where WHEEL corresponds to Singleton.InputTypes.Joystick.
	/// </summary>
	public void SelectionChanged(){
		switch (tipo) {
		case TipoBoton.ACELEROMETER:
			if(Singleton.instance.userInputChoice == Singleton.InputTypes.Acelerometer)
			{
				label.color = Color.green; 
			}
			else
			{
				label.color = Color.white; 
			}
			break;
		case TipoBoton.WHEEL:
			if(Singleton.instance.userInputChoice == Singleton.InputTypes.Joystick)
			{
				label.color = Color.green; 
			}
			else
			{
				label.color = Color.white; 
			}
			break;
		case TipoBoton.SIDE_BUTTONS:
			if(Singleton.instance.userInputChoice == Singleton.InputTypes.SideButtons)
			{
				label.color = Color.green; 
			}
			else
			{
				label.color = Color.white; 
			}
			break;
		default:
			label.color = Color.white; 
			break;
		}
	}
}
