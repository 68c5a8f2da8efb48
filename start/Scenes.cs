/*
 * Build fills the scene with the given index by creating GameObjects and adding components as the
 * editor would hold them. Helpers create named objects under a parent at a local place, attach
 * NGUI sprites, labels, buttons and sliders, and set private serialized fields by reflection. Each
 * scene makes its own UI root, and the preload, main menu and level scenes make a main camera.
 * Only preload makes the GameManager and the PriledexUnit tree. Panels that must start hidden are
 * deactivated after their children are built.
 */
using System.Reflection;
using UnityEngine;
using WelbeVo;

// The scenes, built in code as the editor's scene files would hold them (Engine.SceneBuilder):
// 0 preload, 2 main menu, 3 level select, 4 settings, 5-24 the levels.
public static class Scenes
{
	public static void Build(int index)
	{
		// Index 1, and any index above 24 or below 0, matches no case and leaves the scene empty.
		if (index == 0) Preload();
		else if (index == 2) MainMenu();
		else if (index == 3) LevelSelect();
		else if (index == 4) Settings();
		else if (index >= 5 && index <= 24) Level();
	}

	static void Preload()
	{
		// One object holds the music source, the GameManager and the Singleton settings.
		GameObject gm = Go("GameManager");
		gm.AddComponent<AudioSource>();
		gm.AddComponent<GameManager>();
		Singleton settings = gm.AddComponent<Singleton>();
		settings.musicaMenu = Clip("Menu");
		settings.musicaIngame = new AudioClip[5];
		// One clip a world: index w holds World(w+1), so index 0 holds World1 and index 4 holds
		// World5.
		for (int w = 0; w < 5; w++) settings.musicaIngame[w] = Clip("World" + (w + 1));

		// Each manager sits on its own child of PriledexUnit, with its adapters beside it on that
		// child.
		GameObject unit = Go("PriledexUnit");
		GameObject ads = Go("Ads", unit);
		ads.AddComponent<AdsManager>();
		UnityAdsAdapter unityAds = ads.AddComponent<UnityAdsAdapter>();
		// These are private serialized fields, so Field sets them by reflection.
		Field(unityAds, "androidGameId", "1234567");
		Field(unityAds, "iosGameId", "1234568");
		Field(unityAds, "rewardedVideoPlacementName", "rewardedVideo");
		Field(unityAds, "skippableVideoPlacementName", "video");
		GameObject achievements = Go("Achievements", unit);
		achievements.AddComponent<AchievementsManager>();
		achievements.AddComponent<GooglePlayAchievementsAdapter>();
		GameObject leaderboards = Go("Leaderboards", unit);
		leaderboards.AddComponent<LeaderboardsManager>();
		Field(leaderboards.AddComponent<GooglePlayLeaderboardsAdapter>(), "mainLeaderboardId", "LEADERBOARD_ID_W1_L1");
		GameObject identity = Go("Identity", unit);
		identity.AddComponent<IdentityManager>();
		identity.AddComponent<GooglePlayIdentityAdapter>();
		// Identity gets two adapters; Initializer picks one of them as current.
		identity.AddComponent<StandaloneIdentityAdapter>();
		Go("Storage", unit).AddComponent<StorageManager>();
		// PriledexUnit and Initializer are added after every manager child exists, so the managers
		// are there to be found when Initializer runs.
		unit.AddComponent<PriledexUnit>();
		unit.AddComponent<Initializer>();

		GameObject logo = Go("Logo", UIRoot());
		Sprite(logo, "logo");
		logo.AddComponent<logoAltivasoft>()._timeStamp = 3f;
		MainCamera();
	}

	static void MainMenu()
	{
		GameObject ui = UIRoot();
		// Each ForwardButton's sceneToGo is the GameManager.Scenes value given here.
		Forward("ButtonPlay", ui, GameManager.Scenes.Game);
		Forward("ButtonLevels", ui, GameManager.Scenes.SelectLevel);
		Forward("ButtonSettings", ui, GameManager.Scenes.Settings);
		Forward("ButtonLeaderboards", ui, GameManager.Scenes.LeaderBoards);
		Forward("ButtonAchievements", ui, GameManager.Scenes.Achievements);
		Forward("ButtonMoreGames", ui, GameManager.Scenes.MoreGames);
		Forward("ButtonPro", ui, GameManager.Scenes.Pro);
		// The main menu's Back target is Quit; level select and settings go back to the main menu,
		// levels to Pause.
		Back(ui, GameManager.Scenes.Quit);

		GameObject prompt = Go("RatePrompt", ui);
		Sprite(prompt, "rate_panel");
		RateMeApp rate = prompt.AddComponent<RateMeApp>();
		Label("LabelRate", prompt, "Enjoying the game? Rate it!");
		// The rate buttons call RateMeApp's handlers through their onClick lists.
		EventDelegate.Add(Button("ButtonRate", prompt, "rate").GetComponent<UIButton>().onClick, rate.OnRateClicked);
		EventDelegate.Add(Button("ButtonRemindMe", prompt, "remind_me").GetComponent<UIButton>().onClick, rate.OnRemindMeClicked);

		// The car starts on the spawn point at x -20, tagged Player; the goal at x 40 is a trigger
		// with GoalDetectorMainMenu.
		Go("SpawnPoint", null, -20, 0);
		GameObject car = Go("Car", null, -20, 0, "Player");
		car.AddComponent<SpriteRenderer>();
		car.AddComponent<Rigidbody2D>();
		car.AddComponent<BoxCollider2D>();
		GameObject goal = Go("Goal", null, 40, 0);
		goal.AddComponent<BoxCollider2D>().isTrigger = true;
		goal.AddComponent<GoalDetectorMainMenu>();
		MainCamera();
	}

	static void LevelSelect()
	{
		GameObject ui = UIRoot();
		GameObject levels = Go("Levels", ui);
		for (int w = 1; w <= 5; w++)
		{
			// Rows at the origin, each button at its own place: the marker copies a button's local place.
			GameObject world = Go("World" + w, levels);
			for (int l = 1; l <= 4; l++)
			{
				// Each button's place comes from its numbers: W2Lvl3 sits at (360, -240), 120 per
				// level across and -120 per world down.
				Button("W" + w + "Lvl" + l, world, "Level_Locked", 120 * l, -120 * w).AddComponent<LevelButton>();
			}
		}
		// Sprite returns the UISprite, so .gameObject leads back to Marker to add SetBrandom.
		Sprite(Go("Marker", levels), "marker").gameObject.AddComponent<SetBrandom>();
		// An on-screen button and Back both lead to the main menu.
		Forward("ButtonBack", ui, GameManager.Scenes.MainMenu);
		Back(ui, GameManager.Scenes.MainMenu);
	}

	static void Settings()
	{
		GameObject ui = UIRoot();
		GameObject controls = Go("Controls", Go("Options", ui));
		// Each option is a button with the option sprite and a label named after its button:
		// ButtonTilt gets LabelTilt with text Tilt.
		Option("ButtonTilt", controls, BotonesOpciones.TipoBoton.ACELEROMETER, "Tilt");
		Option("ButtonWheel", controls, BotonesOpciones.TipoBoton.WHEEL, "Wheel");
		Option("ButtonSideButtons", controls, BotonesOpciones.TipoBoton.SIDE_BUTTONS, "Buttons");
		Option("ButtonMainMenu", controls, BotonesOpciones.TipoBoton.MAIN_MENU, "Main Menu");
		Button("ButtonVibrate", ui, "vibracionOn").AddComponent<VibrateButton>();
		// Music and FX sliders differ only in their SliderType.
		Slider("SliderMusic", ui, SaveVolumeSlider.sliderType.Music);
		Slider("SliderFX", ui, SaveVolumeSlider.sliderType.FX);
		Button("ButtonReset", ui, "reset").AddComponent<ResetButton>();
		Back(ui, GameManager.Scenes.MainMenu);
	}

	static void Level()
	{
		// The spawn point at (0, 1) is also where the player starts; LevelManager keeps it for
		// respawns.
		GameObject spawn = Go("SpawnPoint", null, 0, 1);
		Go("LevelManager").AddComponent<LevelManager>().spawnPoint = spawn;
		Go("TimeCounter").AddComponent<TotalTimeCounter>();
		// Tagged Player and given PlayerStatus, which reads its lives from the GameManager in
		// Start.
		GameObject player = Go("Player", null, 0, 1, "Player");
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<BoxCollider2D>();
		player.AddComponent<PlayerStatus>();
		GameObject sound = Go("SoundManager");
		sound.AddComponent<AudioSource>();
		// The coin and victory clips are the one-second clips made by Clip.
		SoundPlayer player2 = sound.AddComponent<SoundPlayer>();
		player2.coinClip = Clip("Coin");
		player2.victoryClip = Clip("Victory");
		MainCamera();

		GameObject ui = UIRoot();
		GameObject pause = Go("PanelPause", ui);
		Pause("ButtonResume", pause, BotonMenuPause.typeButton.Resume);
		Pause("ButtonRestart", pause, BotonMenuPause.typeButton.Restart);
		Pause("ButtonMainMenu", pause, BotonMenuPause.typeButton.MainMenu);
		// Hidden only after its buttons are built, so they exist but start inactive through their
		// panel.
		pause.SetActive(false);

		GameObject hud = Go("PanelControls", ui);
		// One NGUI_SelectInput serves three control layouts under the HUD, tilt, wheel and side
		// buttons, each with its own fire and brake pads.
		NGUI_SelectInput input = hud.AddComponent<NGUI_SelectInput>();
		input.Acel_Object = Go("Tilt", hud);
		input.FireButton = Pad("FireButton", input.Acel_Object);
		input.BrakeButton = Pad("BrakeButton", input.Acel_Object);
		input.Joystick_Object = Go("Wheel", hud);
		GameObject wheel = Go("WheelSprite", input.Joystick_Object);
		Sprite(wheel, "wheel");
		wheel.AddComponent<BoxCollider2D>();
		input.WheelJoystick = wheel.AddComponent<UIJoystick>();
		// The wheel sprite gets a reference back to the input component.
		wheel.AddComponent<WheelSprite>().WheelJoystick = input;
		input.FireButton1 = Pad("FireButton", input.Joystick_Object);
		input.BrakeButton1 = Pad("BrakeButton", input.Joystick_Object);
		input.SideButtons_Object = Go("SideButtons", hud);
		input.upButton = Pad("UpButton", input.SideButtons_Object);
		input.downButton = Pad("DownButton", input.SideButtons_Object);
		input.rightButton = Pad("RightButton", input.SideButtons_Object);
		input.leftButton = Pad("LeftButton", input.SideButtons_Object);
		input.FireButton2 = Pad("FireButton", input.SideButtons_Object);
		input.BrakeButton2 = Pad("BrakeButton", input.SideButtons_Object);

		// Two end panels with the same contents, each built and then hidden by EndPanel.
		EndPanel("PanelEndGame", ui);
		EndPanel("PanelFinishedGame", ui);
		GameObject score = Go("ScoreValueSprite", ui);
		Sprite(score, "score_value");
		score.AddComponent<SpriteAnimation>();
		Label("ScoreValueLabel", score, "x1");
		GameObject stars = Go("Star Effects");
		// The fireworks start off: camera disabled and both emitters not emitting.
		Go("FireworksCamera", stars).AddComponent<Camera>().enabled = false;
		for (int i = 1; i <= 2; i++) Go("Fireworks" + i, stars).AddComponent<ParticleEmitter>().emit = false;
		Back(ui, GameManager.Scenes.Pause);

		// The finish trigger at x 300 carries the EndPoint tag that PlayerStatus checks to end the
		// race.
		Go("EndPoint", null, 300, 0, "EndPoint").AddComponent<BoxCollider2D>().isTrigger = true;
		// Pickups are placed at x 10, 20 and 30, each at height 1, the height Pickup always uses.
		Pickup("Coin", null, 10, PickupDetector.pickupType.Coin);
		Pickup("SuperPickup", null, 20, PickupDetector.pickupType.SuperBrandon);
		Pickup("ExtraLife", null, 30, PickupDetector.pickupType.ExtraLife);
		// The goal coin sits at x 290, just before the finish; its detector is a trigger child.
		GameObject goal = Go("GoalCoin", null, 290, 1);
		goal.AddComponent<SpriteRenderer>();
		Trigger("GoalCoinDetector", goal).AddComponent<GoalDetector>();

		// Prefabs: kept under an inactive holder; an instantiated copy has no parent and is active.
		GameObject prefabs = Go("Prefabs");
		GameObject popupCoin = Pickup("PopupCoin", prefabs, 0, PickupDetector.pickupType.Coin);
		GameObject breakEffect = Go("BreakEffect", prefabs);
		breakEffect.AddComponent<SpriteRenderer>();
		// Deactivated after its children are added, so the prefab originals stay inactive through
		// their holder.
		prefabs.SetActive(false);
		GameObject popup = Go("PopupPlatform", null, 40, 3);
		popup.AddComponent<PlatformPopup>();
		// The popup block's detector gets the coin prefab to spawn; the platform root holds the
		// PlatformPopup bumped when the pickup pops out.
		Solid("PopupDetector", Go("PopupBlock", popup)).AddComponent<PickupPopup>().popupPrefab = popupCoin;
		GameObject breaking = Go("BreakPlatform", null, 60, 3);
		Solid("BreakDetector", Go("BreakBlock", breaking)).AddComponent<PlatformBreak>().breakPrefab = breakEffect;
		// Both detectors are children of the enemy root, where EnemyController reaches their
		// sprites and colliders through GetComponentsInChildren.
		GameObject enemy = Go("Enemy", null, 80, 1);
		enemy.AddComponent<SpriteRenderer>();
		enemy.AddComponent<EnemyController>();
		// Only the top detector has isTopCollider set; the side one keeps the default.
		Solid("EnemyTop", enemy).AddComponent<EnemyDetector>().isTopCollider = true;
		Solid("EnemySide", enemy).AddComponent<EnemyDetector>();
	}

	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		// The local position is set after parenting, so x and y are relative to the parent; z is
		// always 0.
		go.transform.localPosition = new Vector3(x, y, 0);
		// Without a tag the object keeps its default.
		if (tag != null) go.tag = tag;
		return go;
	}

	static AudioClip Clip(string name)
	{
		// One second of mono audio: 44100 samples at 44100 Hz, not streamed.
		return AudioClip.Create(name, 44100, 1, 44100, false);
	}

	// A serialized private field, as the inspector sets it.
	static void Field(object target, string name, object value)
	{
		// Private instance fields only: a wrong name leaves GetField null and SetValue throws
		// NullReferenceException.
		target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	// The NGUI root: its camera holds every widget of the scene and the loading label.
	static GameObject UIRoot()
	{
		// Every scene gets a new UI Root; widgets go under its Camera child, not under the root
		// itself.
		GameObject camera = Go("Camera", Go("UI Root"));
		camera.AddComponent<Camera>();
		Label("LabelMsgLoading", camera, "Loading...").enabled = false;
		return camera;
	}

	static void MainCamera()
	{
		GameObject camera = Go("Main Camera", null, 0, 0, "MainCamera");
		// z is -10, in front of the z 0 plane where the scene objects are placed.
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
	}

	static UISprite Sprite(GameObject go, string name)
	{
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.spriteName = name;
		return sprite;
	}

	static UILabel Label(string name, GameObject parent, string text)
	{
		UILabel label = Go(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	// An NGUI button: its sprite, the button's sprite names and a collider for the event camera.
	static GameObject Button(string name, GameObject parent, string sprite, float x = 0, float y = 0)
	{
		GameObject go = Go(name, parent, x, y);
		Sprite(go, sprite);
		UIButton button = go.AddComponent<UIButton>();
		// One sprite name serves all four button states.
		button.normalSprite = button.hoverSprite = button.pressedSprite = button.disabledSprite = sprite;
		go.AddComponent<BoxCollider2D>();
		return go;
	}

	static void Forward(string name, GameObject parent, GameManager.Scenes scene)
	{
		// The sprite name is the button name without its six-letter Button prefix, lowered:
		// ButtonMoreGames uses moregames.
		Button(name, parent, name.Substring(6).ToLower()).AddComponent<ForwardButton>().sceneToGo = scene;
	}

	static void Back(GameObject parent, GameManager.Scenes scene)
	{
		Go("AndroidBack", parent).AddComponent<AndroidBack>().sceneToGo = scene;
	}

	static void Option(string name, GameObject parent, BotonesOpciones.TipoBoton type, string text)
	{
		GameObject go = Button(name, parent, "option");
		go.AddComponent<BotonesOpciones>().tipo = type;
		// The label is named after the button without its prefix: ButtonWheel gets LabelWheel.
		Label("Label" + name.Substring(6), go, text);
	}

	static void Slider(string name, GameObject parent, SaveVolumeSlider.sliderType type)
	{
		GameObject go = Go(name, parent);
		Sprite(go, "slider");
		go.AddComponent<UISlider>();
		go.AddComponent<BoxCollider2D>();
		// The slider's type says which volume the SaveVolumeSlider keeps.
		go.AddComponent<SaveVolumeSlider>().SliderType = type;
	}

	static void Pause(string name, GameObject parent, BotonMenuPause.typeButton type)
	{
		// The same prefix rule as Forward: ButtonResume uses the sprite resume.
		Button(name, parent, name.Substring(6).ToLower()).AddComponent<BotonMenuPause>().TypeButton = type;
	}

	static NGUI_Button Pad(string name, GameObject parent)
	{
		GameObject go = Go(name, parent);
		// The sprite is the name without Button, lowered: FireButton uses fire, UpButton uses up.
		Sprite(go, name.Replace("Button", "").ToLower());
		go.AddComponent<BoxCollider2D>();
		return go.AddComponent<NGUI_Button>();
	}

	static void EndPanel(string name, GameObject parent)
	{
		GameObject panel = Go(name, parent);
		// Both titles are built; isLvlCompleSprite is true on the completed one and false on the
		// failed one.
		Sprite(Go("TitleCompleted", panel), "level_completed").gameObject.AddComponent<ShowTitleSprite>().isLvlCompleSprite = true;
		Sprite(Go("TitleFailed", panel), "level_failed").gameObject.AddComponent<ShowTitleSprite>().isLvlCompleSprite = false;
		Result("LabelLives", panel, GameOverLavelsUpdater.typeLabel.Lives);
		Result("LabelScore", panel, GameOverLavelsUpdater.typeLabel.TotalScore);
		Result("LabelLevelScore", panel, GameOverLavelsUpdater.typeLabel.LocalScore);
		Result("LabelTime", panel, GameOverLavelsUpdater.typeLabel.LvlTime);
		GameObject go = Button("ButtonContinue", panel, "continue");
		go.AddComponent<BotonGameOver>().TypeButton = BotonGameOver.typeButton.Continue;
		Label("LabelContinue", go, "Continue");
		go = Button("ButtonMainMenu", panel, "menu");
		go.AddComponent<BotonGameOver>().TypeButton = BotonGameOver.typeButton.MainMenu;
		Label("LabelMainMenu", go, "Main Menu");
		// Hidden only after its contents are built, so both end panels start inactive.
		panel.SetActive(false);
	}

	static void Result(string name, GameObject parent, GameOverLavelsUpdater.typeLabel type)
	{
		// The label starts with no text; TypeLabel says which result GameOverLavelsUpdater is
		// bound to.
		Label(name, parent, "").gameObject.AddComponent<GameOverLavelsUpdater>().TypeLabel = type;
	}

	// A pickup: its look on the root and the trigger that detects the player as a child.
	static GameObject Pickup(string name, GameObject parent, float x, PickupDetector.pickupType type)
	{
		// Every pickup sits at height 1; only x and the parent vary.
		GameObject go = Go(name, parent, x, 1);
		go.AddComponent<SpriteRenderer>();
		// The detector child is named after the pickup, e.g. CoinDetector, and carries the trigger
		// and the pickup type.
		Trigger(name + "Detector", go).AddComponent<PickupDetector>().PickupType = type;
		return go;
	}

	static GameObject Trigger(string name, GameObject parent)
	{
		GameObject go = Go(name, parent);
		// A trigger collider reports overlaps without blocking movement.
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		return go;
	}

	static GameObject Solid(string name, GameObject parent)
	{
		GameObject go = Go(name, parent);
		// Unlike Trigger, the collider here is solid, so the player collides with it.
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>();
		return go;
	}
}
