/*
 * Holds the game's settings and test switches in one object kept across scene loads, plus name and
 * ID constants for achievements and leaderboards. Awake sets the frame rate, keeps the screen
 * awake and marks the object persistent. Start can wipe saved data, then loads stored options from
 * PlayerPrefs through ReadValues, applies test unlocks and sets the music volume on the
 * GameManager audio source. Options changed at runtime stay in memory until WriteValues or one of
 * the Save methods writes them back under the same PlayerPrefs keys ReadValues reads. Other
 * scripts reach it through Singleton.instance, for example to choose the input mode.
 */
using UnityEngine;


/// <summary>
/// <c>Singleton</c> clase para gestion de opciones
/// </summary>
public class Singleton : Singletone<Singleton>
{
	/// <summary>
	/// Each achievement or leaderboard has a pair of constants: a readable name and the identifier
	/// string it is registered under.
	/// </summary>
	public const string ACHIEVEMENT_CHAMPION_TRACK1_NAME = "achievement_champion_track_1";
	public const string ACHIEVEMENT_CHAMPION_TRACK1_ID = "ACHIEVEMENT_CHAMPION_TRACK1_ID_PLACEHOLDER";
	public const string ACHIEVEMENT_CHAMPION_TRACK2_NAME = "achievement_champion_track_2";
	public const string ACHIEVEMENT_CHAMPION_TRACK2_ID = "ACHIEVEMENT_CHAMPION_TRACK2_ID_PLACEHOLDER";
	public const string ACHIEVEMENT_CHAMPION_TRACK3_NAME = "achievement_champion_track_3";
	public const string ACHIEVEMENT_CHAMPION_TRACK3_ID = "ACHIEVEMENT_CHAMPION_TRACK3_ID_PLACEHOLDER";
	public const string ACHIEVEMENT_CHAMPION_TRACK4_NAME = "achievement_champion_track_4";
	public const string ACHIEVEMENT_CHAMPION_TRACK4_ID = "ACHIEVEMENT_CHAMPION_TRACK4_ID_PLACEHOLDER";
	public const string ACHIEVEMENT_CHAMPION_TRACK5_NAME = "achievement_champion_track_5";
	public const string ACHIEVEMENT_CHAMPION_TRACK5_ID = "ACHIEVEMENT_CHAMPION_TRACK5_ID_PLACEHOLDER";
	public const string ACHIEVEMENT_CHAMPION_TRACK6_NAME = "achievement_champion_track_6";
	public const string ACHIEVEMENT_CHAMPION_TRACK6_ID = "ACHIEVEMENT_CHAMPION_TRACK6_ID_PLACEHOLDER";
	public const string ACHIEVEMENT_CHAMPION_TRACK7_NAME = "achievement_champion_track_7";
	public const string ACHIEVEMENT_CHAMPION_TRACK7_ID = "ACHIEVEMENT_CHAMPION_TRACK7_ID_PLACEHOLDER";
	public const string ACHIEVEMENT_CHAMPION_TRACK8_NAME = "achievement_champion_track_8";
	public const string ACHIEVEMENT_CHAMPION_TRACK8_ID = "ACHIEVEMENT_CHAMPION_TRACK8_ID_PLACEHOLDER";
	public const string ACHIEVEMENT_SOCIAL_NAME = "achievement_social";
	public const string ACHIEVEMENT_SOCIAL_ID = "ACHIEVEMENT_SOCIAL_ID_PLACEHOLDER";
	public const string ACHIEVEMENT_MULTIPLAYER_NAME = "achievement_multiplayer";
	public const string ACHIEVEMENT_MULTIPLAYER_ID = "ACHIEVEMENT_MULTIPLAYER_ID_PLACEHOLDER";
	public const string ACHIEVEMENT_MORE_GAMES_NAME = "achievement_more_games";
	public const string ACHIEVEMENT_MORE_GAMES_ID = "ACHIEVEMENT_MORE_GAMES_ID_PLACEHOLDER";
	public const string LEADERBOARD1_CHAMPION_NAME = "leaderboard_volcano_island_championship";
	public const string LEADERBOARD1_CHAMPION_ID = "LEADERBOARD1_CHAMPION_ID_PLACEHOLDER";
	public const string LEADERBOARD2_CHAMPION_NAME = "leaderboard_maya_territory_championship";
	public const string LEADERBOARD2_CHAMPION_ID = "LEADERBOARD2_CHAMPION_ID_PLACEHOLDER";
	public const string LEADERBOARD3_CHAMPION_NAME = "leaderboard_cake_paradise_championship";
	public const string LEADERBOARD3_CHAMPION_ID = "LEADERBOARD3_CHAMPION_ID_PLACEHOLDER";
	public const string LEADERBOARD4_CHAMPION_NAME = "leaderboard_north_pole_championship";
	public const string LEADERBOARD4_CHAMPION_ID = "LEADERBOARD4_CHAMPION_ID_PLACEHOLDER";
	public const string LEADERBOARD5_CHAMPION_NAME = "leaderboard_temple_of_pharaoh_championship";
	public const string LEADERBOARD5_CHAMPION_ID = "LEADERBOARD5_CHAMPION_ID_PLACEHOLDER";
	public const string LEADERBOARD6_CHAMPION_NAME = "leaderboard_sound_system_championship";
	public const string LEADERBOARD6_CHAMPION_ID = "LEADERBOARD6_CHAMPION_ID_PLACEHOLDER";
	public const string LEADERBOARD7_CHAMPION_NAME = "leaderboard_kitchen_championship";
	public const string LEADERBOARD7_CHAMPION_ID = "LEADERBOARD7_CHAMPION_ID_PLACEHOLDER";
	public const string LEADERBOARD8_CHAMPION_NAME = "leaderboard_moon_station_championship";
	public const string LEADERBOARD8_CHAMPION_ID = "LEADERBOARD8_CHAMPION_ID_PLACEHOLDER";
	public const string LEADERBOARD1_QUICK_NAME = "leaderboard_volcano_island_quickrace";
	public const string LEADERBOARD1_QUICK_ID = "LEADERBOARD1_QUICK_ID_PLACEHOLDER";
	public const string LEADERBOARD2_QUICK_NAME = "leaderboard_maya_territory_quickrace";
	public const string LEADERBOARD2_QUICK_ID = "LEADERBOARD2_QUICK_ID_PLACEHOLDER";
	public const string LEADERBOARD3_QUICK_NAME = "leaderboard_cake_paradise_quickrace";
	public const string LEADERBOARD3_QUICK_ID = "LEADERBOARD3_QUICK_ID_PLACEHOLDER";
	public const string LEADERBOARD4_QUICK_NAME = "leaderboard_north_pole_quickrace";
	public const string LEADERBOARD4_QUICK_ID = "LEADERBOARD4_QUICK_ID_PLACEHOLDER";
	public const string LEADERBOARD5_QUICK_NAME = "leaderboard_temple_of_pharaoh_quickrace";
	public const string LEADERBOARD5_QUICK_ID = "LEADERBOARD5_QUICK_ID_PLACEHOLDER";
	public const string LEADERBOARD6_QUICK_NAME = "leaderboard_sound_system_quickrace";
	public const string LEADERBOARD6_QUICK_ID = "LEADERBOARD6_QUICK_ID_PLACEHOLDER";
	public const string LEADERBOARD7_QUICK_NAME = "leaderboard_kitchen_quickrace";
	public const string LEADERBOARD7_QUICK_ID = "LEADERBOARD7_QUICK_ID_PLACEHOLDER";
	public const string LEADERBOARD8_QUICK_NAME = "leaderboard_moon_station_quickrace";
	public const string LEADERBOARD8_QUICK_ID = "LEADERBOARD8_QUICK_ID_PLACEHOLDER";
	public const string LEADERBOARD1_MP_NAME = "leaderboard_volcano_island_multiplayer";
	public const string LEADERBOARD1_MP_ID = "LEADERBOARD1_MP_ID_PLACEHOLDER";
	public const string LEADERBOARD2_MP_NAME = "leaderboard_maya_territory_multiplayer";
	public const string LEADERBOARD2_MP_ID = "LEADERBOARD2_MP_ID_PLACEHOLDER";
	public const string LEADERBOARD3_MP_NAME = "leaderboard_cake_paradise_multiplayer";
	public const string LEADERBOARD3_MP_ID = "LEADERBOARD3_MP_ID_PLACEHOLDER";
	public const string LEADERBOARD4_MP_NAME = "leaderboard_north_pole_multiplayer";
	public const string LEADERBOARD4_MP_ID = "LEADERBOARD4_MP_ID_PLACEHOLDER";
	public const string LEADERBOARD5_MP_NAME = "leaderboard_temple_of_pharaoh_multiplayer";
	public const string LEADERBOARD5_MP_ID = "LEADERBOARD5_MP_ID_PLACEHOLDER";
	public const string LEADERBOARD6_MP_NAME = "leaderboard_sound_system_multiplayer";
	public const string LEADERBOARD6_MP_ID = "LEADERBOARD6_MP_ID_PLACEHOLDER";
	public const string LEADERBOARD7_MP_NAME = "leaderboard_kitchen_multiplayer";
	public const string LEADERBOARD7_MP_ID = "LEADERBOARD7_MP_ID_PLACEHOLDER";
	public const string LEADERBOARD8_MP_NAME = "leaderboard_moon_station_multiplayer";
	public const string LEADERBOARD8_MP_ID = "LEADERBOARD8_MP_ID_PLACEHOLDER";

	/// <summary>
	/// NGUI_SelectInput checks this flag and switches to keyboard input regardless of the stored
	/// control type.
	/// </summary>
	[Label("Is Testing", "Para testar en el ordenador usando solo el teclado para controlar el coche sin tener que usar ni siquiera el remote de Unity.")]
	public bool isTesting = false;
	[Label("Invulnerability", "Para testar el juego haciendo que los enemigos no puedan quitarte vidas y poder pasar pantallas")]
	public bool invulnerability = false;
	/// <summary>
	/// Read every OnGUI call, so it can be toggled while the game runs.
	/// </summary>
	[Label("Show FPS", "Para testar el juego haciendo que se muestren los FPS en pantalla")]
	public bool showFPS = false;
	[Comment ("Borrado de las claves internas del juego", "Borrara todas las claves guardadas con PlayerPrefs", "Color.red", 5)]
	public int Comentario1;
	/// <summary>
	/// When set, Start deletes every PlayerPrefs key and resets GameManager save data before
	/// ReadValues, so the defaults in ReadValues take effect.
	/// </summary>
	[Colorize ("Color.red", true)]
	public bool deleteAllKeys = false;
	/// <summary>
	/// When set, Start writes 10 to the GameManager world and level unlock counters after loading.
	/// </summary>
	[Colorize ("Color.red", true)]
	public bool unlockAllLevels = false;

	[Comment ("Configuracion del juego", "Datos de la configuracion del juego a nivel hardware, volumen, tipo control, vibracion", "Color.blue", 15)]
	public int Comentario2;
	/// <summary>
	/// Applied in Awake as the target frame rate; 0 leaves Unity's default in place.
	/// </summary>
	public int framerate = 60;
	/// <summary>
	/// Inspector default only; ReadValues replaces it with the stored control type, which itself
	/// defaults to SideButtons.
	/// </summary>
	public InputTypes userInputChoice = InputTypes.SideButtons;
	/// <summary>
	/// Member order matches the integers 0 to 3 used by SaveControlType and ReadValues, and
	/// NGUI_SelectInput.InputTypes, which is cast from this enum.
	/// </summary>
	public enum InputTypes {
		PC,
		Acelerometer,
		Joystick,
		SideButtons
	}
	[Comment ("Ajustes de Control", "Ajustes y sensibilidad de los controles tactiles", "Color.blue", 15)]
	public int Comentario3;
	/// <summary>
	/// Overwritten in ReadValues; when nothing is stored the default there is 2.5, not this 4.0.
	/// </summary>
	public float acelerometerSensivity = 4.0f;
	public float wheelSensivity = 1.0f;
	[Comment ("Ajustes de sonido", "Ajustes de volumen para musica y FX", "Color.blue", 15)]
	public int Comentario4;
	/// <summary>
	/// The Range attribute bounds only the inspector slider; ReadValues assigns whatever float is
	/// stored.
	/// </summary>
	[Range (0.1f, 1.0f)]
	public float volumeMusic = 1.0f;
	[Range (0.1f, 1.0f)]
	public float volumeFX = 1.0f;
	public bool vibrate = true;

	[Comment ("Pistas de musica", "Pista de musica a usar en los menus y en in-game", "Color.blue", 15)]
	public int Comentario5;
	public AudioClip musicaMenu;
	/// <summary>
	/// Sized 4 in code; the inspector can change its length.
	/// </summary>
	public AudioClip[] musicaIngame = new AudioClip[4];

	void Awake ()
	{
		// Set FrameRate
		if (framerate != 0) {
			Application.targetFrameRate = framerate;
		}

		// Keeps the device screen from dimming or locking while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Keeps this object, and with it the loaded settings, when a new scene loads.
		DontDestroyOnLoad (gameObject);

	}

	void Start ()
	{

		if (deleteAllKeys) {
			PlayerPrefs.DeleteAll ();
			GameManager.instance.ResetSaveData ();
		}

		// ReadValues must run before the volume line below so the stored music volume, not the
		// inspector value, reaches the audio source.
		ReadValues ();

		//!! Para testar simula desbloqueo de arenas
		if (unlockAllLevels) {
			GameManager.instance.worldUnlocked = 10;
			GameManager.instance.levelUnlocked = 10;
		}

		// Cambiar el volumen de la musica del manager
		GameManager.instance.gameObject.GetComponent<AudioSource>().volume = volumeMusic;

	}

	void OnApplicationQuit ()
	{

		System.GC.Collect ();

	}

	void OnGUI ()
	{
		if (showFPS) {
			// Frames per second estimated from the last unscaled frame time, so time-scale changes
			// don't distort it: 0.02 s gives 50.
			GUI.Label (new Rect (10, 10, 100, 20), "FPS: " + Mathf.RoundToInt (1.0f / Time.unscaledDeltaTime));
		}
	}

	public void Vibrate ()
	{
		if (vibrate) {
			// Nothing happens when the player has turned vibration off.
			Handheld.Vibrate ();
		}
	}

	public void SetVibration (bool _vibrate)
	{
		vibrate = _vibrate;
	}

	public bool GetVibration ()
	{
		return vibrate;
	}

	/// <summary>
	/// Flips the setting in memory only; call SaveVibrateOption or WriteValues to keep it.
	/// </summary>
	public void ChangeVibration ()
	{
		SetVibration (!vibrate);
	}

	public void WriteValues ()
	{
		// Writes each stored option; the four helpers can also be called on their own.
		SaveVibrateOption ();
		SaveMusicVolume ();
		SaveFXVolume ();
		SaveControlType ();
	}

	public void SaveVibrateOption ()
	{
		// bool.ToString gives "True" or "False", which ReadValues compares against "True".
		PlayerPrefs.SetString ("Vibracion", vibrate.ToString ());
	}

	public void SaveMusicVolume ()
	{
		// Save changes
		PlayerPrefs.SetFloat ("Volumen General", volumeMusic);
	}

	public void SaveFXVolume ()
	{
		PlayerPrefs.SetFloat ("Volumen FX", volumeFX);
	}

	public void SaveControlType ()
	{
		// Stored as 0 to 3 in the enum's declared order; any value not matched earlier is saved as
		// 3.
		if (userInputChoice == InputTypes.PC)
			PlayerPrefs.SetInt ("Tipo Control", 0);
		else if (userInputChoice == InputTypes.Acelerometer)
			PlayerPrefs.SetInt ("Tipo Control", 1);
		else if (userInputChoice == InputTypes.Joystick)
			PlayerPrefs.SetInt ("Tipo Control", 2);
		else
			PlayerPrefs.SetInt ("Tipo Control", 3);

		// The sensitivities are saved together with the control type, so SaveControlType also
		// persists them.
		PlayerPrefs.SetFloat ("acelerometerSensivity", acelerometerSensivity);
		PlayerPrefs.SetFloat ("wheelSensivity", wheelSensivity);
	}

	public void ReadValues ()
	{
		string _setting;
		// A missing key counts as "True", so vibration starts enabled; any stored text other than
		// "True" turns it off.
		_setting = PlayerPrefs.GetString ("Vibracion", "True");
		vibrate = _setting == "True" ? true : false;
		volumeMusic = PlayerPrefs.GetFloat ("Volumen General", 1.0f);
		volumeFX = PlayerPrefs.GetFloat ("Volumen FX", 1.0f);
		
		// A missing key gives 3, SideButtons; a stored value outside 0 to 3 leaves userInputChoice
		// as it was.
		int tipoControl = PlayerPrefs.GetInt ("Tipo Control", 3);
		if (tipoControl == 0)
			userInputChoice = InputTypes.PC;

		if (tipoControl == 1)
			userInputChoice = InputTypes.Acelerometer;
		else if (tipoControl == 2)
			userInputChoice = InputTypes.Joystick;
		else if (tipoControl == 3)
			userInputChoice = InputTypes.SideButtons;

		// Defaults of 2.5 and 1.0 apply when nothing has been saved yet.
		acelerometerSensivity = PlayerPrefs.GetFloat ("acelerometerSensivity", 2.5f);
		wheelSensivity = PlayerPrefs.GetFloat ("wheelSensivity", 1.0f);
	}
}
