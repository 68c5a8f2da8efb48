/*
 * Drives the whole game with semicolon-separated command scripts through GameSession.Play and
 * checks the printed trace: scene numbers, sprites, labels, audio state and service log lines.
 * Most runs start from a deleted save. Passing false for freshSave reuses the preferences file
 * written by the previous Play in the same test, which is how the tests check what a later launch
 * reads back. Shows cuts the trace into pieces so each assertion can look at what followed one
 * show.
 */
using System.Text.RegularExpressions;
using Xunit;

// The game jobs 1-6, 8 and 10, played through the start's scenes with typed commands.
public class GameTests
{
	/// <summary>
	/// Menu waits past the splash, which Job1 sees as scene 0 giving way to the menu, scene 2. Race
	/// presses Play and allows a second for the level scene, 5 in Job1. Restart pauses with Escape
	/// and then presses the pause panel's restart button, so it only makes sense once a race is
	/// running.
	/// </summary>
	const string Menu = "wait 3.5;", Race = "wait 3.5; press ButtonPlay; wait 1;", Restart = "key Escape; wait 0.1; press ButtonRestart; wait 0.5;";

	static string Play(string commands, bool freshSave = true)
	{
		// GameSession reads one command per line, so every semicolon becomes a newline, including
		// any inside an argument.
		return GameSession.Play(commands.Replace(";", "\n"), freshSave);
	}

	// What each `show` printed, from its scene line on: [1] is the first show.
	static string[] Shows(string output)
	{
		// Index 0 holds everything printed before the first show. Each later piece starts with
		// that show's scene number and runs to the next show, so lines logged by presses after a
		// show land in that show's piece.
		return Regex.Split(output, "^scene ", RegexOptions.Multiline);
	}

	[Fact]
	public void Job1_StartLoadsSaveAndServices_SplashGivesWayToMenu_MusicFollowsScene()
	{
		// On the first launch the trace shows the splash (scene 0, no music) with the service
		// start-up lines, then the menu (2) with Menu music, then the first level scene (5) with
		// World1 music.
		string[] s = Shows(Play("show;" + Menu + "show; press ButtonPlay; wait 1; show"));
		Assert.StartsWith("0\nmusic none\nsprite Logo", s[1]);
		Assert.Contains("Unity Ads: initialized with game id 1234567", s[1]);
		Assert.Contains("Google Play Games: initialized", s[1]);
		Assert.StartsWith("2\nmusic Menu playing", s[2]);
		Assert.StartsWith("5\nmusic World1 playing", s[3]);

		// Saves a music volume of 0.3 and levelUnlocked 3 in this launch. The next Play passes
		// false, so it reads them back from the same preferences file.
		Play(Menu + "press ButtonSettings; wait 0.6; slide SliderMusic 0.3; set GameManager GameManager levelUnlocked 3; press ButtonMainMenu; wait 0.1; press ButtonPlay; wait 1");
		// Only 0.1 seconds in, still on the splash, the music is none, but the loaded volume 0.3
		// already applies.
		string o = Play("wait 0.1; show GameManager", false);
		Assert.Contains("audio: none stopped volume 0.3", o);
		Assert.Contains(" levelUnlocked=3 ", o);
	}

	[Fact]
	public void Job2_MainMenuButtonsStorePagesGooglePlayScreensCarLoopAndBackQuits()
	{
		// The store and Google Play buttons are checked through their logged lines. The car,
		// placed at x 40 and touched to the Goal, should be back at x -20, with the camera
		// following at z -10.
		string o = Play(Menu + "press ButtonMoreGames; press ButtonPro; press ButtonLeaderboards; press ButtonAchievements; wait 0.6;"
			+ "set Car Transform position 40,2,0; touch Goal Car; show Car; show Main Camera;"
			+ "press ButtonLevels; wait 0.6; show; key Escape; wait 0.6; press ButtonSettings; wait 0.6; show; key Escape; wait 0.6; show; key Escape; wait 0.1; show");
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", o);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", o);
		Assert.Contains("Google Play Games leaderboards screen", o);
		Assert.Contains("Google Play Games achievements screen", o);
		Assert.Contains("Car at -20,0,0", o);
		Assert.Contains("Main Camera at -20,0,-10", o);
		string[] s = Shows(o);
		// The three shows should be level select (3), settings (4) and menu (2).
		Assert.Equal(new[] { "3", "4", "2" }, new[] { s[1][..1], s[2][..1], s[3][..1] });
		// The last Escape on the menu quits, so the final show prints no scene line and the split
		// yields only four pieces.
		Assert.Equal(4, s.Length);
	}

	[Fact]
	public void Job3_RatePromptAfterTwoMinutes_RemindHides_RateOpensStoreAndIsRemembered()
	{
		// Again goes from the menu to settings and back, then shows the menu, which is where the
		// prompt is looked for.
		const string Again = "press ButtonSettings; wait 0.6; press ButtonMainMenu; wait 0.1; show;";
		// Pieces: 1 is the menu before two minutes, 2 is after 120 seconds with the prompt, 3 is
		// after Remind Me, 4 has the prompt back on the next return, 5 is after Rate. The store
		// URL is logged by the Rate press that follows the fourth show, so it lands in piece 4.
		string[] s = Shows(Play(Menu + "show; wait 120;" + Again + "press ButtonRemindMe; show;" + Again + "press ButtonRate; show"));
		Assert.DoesNotContain("ButtonRate", s[1]);
		Assert.Contains("sprite ButtonRate: rate", s[2]);
		Assert.DoesNotContain("ButtonRate", s[3]);
		Assert.Contains("sprite ButtonRemindMe: remind_me", s[4]);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", s[4]);
		Assert.DoesNotContain("ButtonRate", s[5]);
		// A new launch on the same save no longer prompts, even after 125 seconds, because the
		// rating was stored.
		Assert.DoesNotContain("ButtonRate", Shows(Play("wait 125;" + Again, false))[1]);
	}

	[Fact]
	public void Job4_LevelSelectShowsProgress_RefusesLocked_SavesChoice_MarkerBlinksUntilChosen()
	{
		// With worldUnlocked 2 and levelUnlocked 3, world 1 is fully done, world 2 levels 1 and 2
		// are done, level 3 is open and level 4 is locked. W2Lvl4 is pressed first and refused,
		// and then W2Lvl3 is chosen.
		string o = Play("set GameManager GameManager worldUnlocked 2; set GameManager GameManager levelUnlocked 3;" + Menu + "press ButtonLevels; wait 0.63; show; show Marker; press W2Lvl4; press W2Lvl3; wait 1.5; show Marker; wait 0.5; show");
		string[] s = Shows(o);
		Assert.Contains("sprite W1Lvl4: Level_Done\nsprite W2Lvl1: Level_Done\nsprite W2Lvl2: Level_Done\nsprite W2Lvl3: Level\nsprite W2Lvl4: Level_Locked", s[1]);
		// Before any choice the marker sits at 120,-70 and its sprite line carries a colour in
		// parentheses. The check after the choice expects no such colour.
		Assert.Matches("Marker at 120,-70,0 .*\n  sprite: marker \\(", s[1]);
		// The refusal counts worlds from 0, so pressing W2Lvl4 logs W: 1, L: 4.
		Assert.Contains("W: 1, L: 4 IS BLOCKED.", o);
		// Exactly one ad placement is shown before the first show.
		Assert.Single(Regex.Matches(s[0], "Unity Ads: showing placement"));
		// The marker stands 50 above the chosen button (W2Lvl3 at 360,-240) and no longer blinks.
		Assert.Contains("Marker at 360,-190,0 turn 0,0,0 active\n  sprite: marker\n", s[1]);
		// Two seconds after the choice the level scene is 11.
		Assert.StartsWith("11\n", s[2]);

		// A second launch keeps the choice, so the load line reads levelSelected 3. Escape from
		// level select shows the loading label before the menu, scene 2.
		o = Play(Menu + "press ButtonLevels; wait 0.6; key Escape; wait 0.1; show; wait 0.5; show", false);
		Assert.Contains("Load levelSelected: 3", o);
		Assert.Contains("label LabelMsgLoading: Loading...", Shows(o)[1]);
		Assert.StartsWith("2\n", Shows(o)[2]);
	}

	[Fact]
	public void Job5_SettingsSaveSchemeVibrationVolumes_ResetWipesThem()
	{
		// Chooses Tilt, turns vibration off and sets the volumes to 0.4 and 0.3. The chosen
		// scheme's label is marked (green) and the off vibration button is grey.
		string o = Play(Menu + "press ButtonSettings; wait 0.6; press ButtonTilt; press ButtonVibrate; slide SliderMusic 0.4; slide SliderFX 0.3; show; show GameManager");
		Assert.Contains("label LabelTilt: Tilt (green)\nlabel LabelWheel: Wheel\nlabel LabelSideButtons: Buttons\n", o);
		Assert.Contains("sprite ButtonVibrate: vibracionOff (gray)", o);
		Assert.Contains("audio: Menu playing volume 0.4", o);

		// The next launch reads those choices back in piece 1. Reset and a return to settings then
		// give piece 2 with side buttons, vibration on and both sliders at 1.
		string[] s = Shows(Play(Menu + "press ButtonSettings; wait 0.6; show; press ButtonReset; press ButtonMainMenu; wait 0.1; press ButtonSettings; wait 0.6; show", false));
		Assert.Contains("label LabelTilt: Tilt (green)", s[1]);
		Assert.Contains("sprite ButtonVibrate: vibracionOff (gray)", s[1]);
		Assert.Contains("slider SliderMusic: 0.4\nslider SliderFX: 0.3", s[1]);
		Assert.Contains("label LabelSideButtons: Buttons (green)", s[2]);
		Assert.Contains("sprite ButtonVibrate: vibracionOn\n", s[2]);
		Assert.Contains("slider SliderMusic: 1\nslider SliderFX: 1", s[2]);
	}

	[Fact]
	public void Job6_RaceControlsOfEachSchemeWithDeadZonesAndTheTurningWheel()
	{
		// Four races run in one script. Side buttons come first, with RightButton held, and their
		// input line comes before any show. Then the Joystick scheme with the stick at 0.5 for two
		// seconds, then the Acelerometer scheme with a tilt and the brake held, then isTesting.
		// Each scheme change is followed by a Restart before its checks.
		string o = Play(Race + "hold RightButton; wait 1; show PanelControls; release RightButton;"
			+ "set GameManager Singleton userInputChoice Joystick;" + Restart + "show; stick 0.5 0; wait 2; show WheelSprite;"
			+ "set GameManager Singleton userInputChoice Acelerometer;" + Restart + "tilt 0.3 0 -0.95; hold BrakeButton; wait 0.1; show PanelControls;"
			+ "set GameManager Singleton isTesting true;" + Restart + "show; axis Horizontal 0.05; axis Vertical 1; button Fire1 1; wait 0.1; show PanelControls");
		Assert.Contains("input: SideButtons horizontal 1 vertical 0 brake 0 fire 0", o);
		string[] s = Shows(o);
		Assert.Contains("sprite WheelSprite: wheel", s[1]);
		Assert.DoesNotContain("UpButton", s[1]);
		// Holding the stick at 0.5 for two seconds leaves the wheel sprite turned to 320 about z.
		Assert.Contains("WheelSprite at 0,0,0 turn 0,0,320", s[1]);
		// A tilt of 0.3 on x reads as horizontal 0.75, and the held brake reads 1.
		Assert.Contains("input: Acelerometer horizontal 0.75 vertical 0 brake 1 fire 0", s[1]);
		// With isTesting the PC scheme shows no on-screen buttons. The 0.05 horizontal axis reads
		// 0, while vertical 1 and Fire1 pass through.
		Assert.DoesNotContain("Button:", s[2]);
		Assert.Contains("input: PC horizontal 0 vertical 1 brake 0 fire 1", s[2]);
	}

	[Fact]
	public void Job8_PauseFreezesTimeHidesControlsAsksForAd_ResumeRestartMainMenu()
	{
		// Pausing should show an ad and the pause buttons in place of the race controls.
		// LevelManager is shown twice, two seconds apart, while still paused.
		string o = Play(Race + "key Escape; wait 0.1; show; show LevelManager; wait 2; show LevelManager;"
			+ "press ButtonResume; wait 0.1; show;" + Restart + "key Escape; wait 0.1; press ButtonMainMenu; wait 0.1; show");
		string[] s = Shows(o);
		Assert.Contains("Unity Ads: showing placement", s[0]);
		Assert.Contains("sprite ButtonResume: resume\nsprite ButtonRestart: restart\nsprite ButtonMainMenu: mainmenu", s[1]);
		Assert.DoesNotContain("UpButton", s[1]);
		MatchCollection times = Regex.Matches(o, "currentTime=[0-9.]+");
		// Both currentTime readings are taken during the pause, so equal values mean the race
		// timer stood still.
		Assert.Equal(times[0].Value, times[1].Value);
		Assert.Contains("sprite UpButton: up", s[2]);
		Assert.DoesNotContain("ButtonResume", s[2]);
		// The selection line is logged once when the first race starts and once after Restart.
		Assert.Equal(2, Regex.Matches(o, "World Selected: 0 - Level Selected:1").Count);
		// Main Menu from the pause leads back to scene 2.
		Assert.StartsWith("2\n", s[3]);
	}

	[Fact]
	public void Job10_TestFlagsUnlockAllShowFpsInvulnerabilityAndDeleteAllKeys()
	{
		// unlockAllLevels and invulnerability are set on the splash. showFPS is set later, on the
		// menu, so the test can check that it applies at once.
		string o = Play("set GameManager Singleton unlockAllLevels true; set GameManager Singleton invulnerability true;"
			+ Menu + "show; set GameManager Singleton showFPS true; wait 0.1; show; press ButtonLevels; wait 0.6; show W5Lvl4; press W5Lvl4; wait 2; touch EnemySide Player; show Player");
		Assert.DoesNotContain("FPS", Shows(o)[1]);
		Assert.Matches("\ngui FPS: 60\n", Shows(o)[2]);
		// The last button of world 5 shows as done even on a fresh save, and pressing it loads
		// scene 24.
		Assert.Contains("W5Lvl4 at 480,-600,0 turn 0,0,0 active\n  sprite: Level_Done", o);
		Assert.Contains("scene number: 24", o);
		// After an enemy side hit the player still has 5 lives and nothing vibrates.
		Assert.Contains("PlayerStatus numLives=5 ", o);
		Assert.DoesNotContain("Vibrate", o);

		// Saves the Tilt choice. The next launch sets deleteAllKeys before the menu, and settings
		// then show side buttons selected again.
		Play(Menu + "press ButtonSettings; wait 0.6; press ButtonTilt");
		o = Play("set GameManager Singleton deleteAllKeys true;" + Menu + "press ButtonSettings; wait 0.6; show", false);
		Assert.Contains("label LabelSideButtons: Buttons (green)", o);
	}
}
