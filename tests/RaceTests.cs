/*
 * Plays into a level scene and sets off pickups, platforms, enemies and the end point with touch
 * commands, then reads the trace and the saved preferences. The later tests stop at the main menu
 * and call GameManager's LevelComplete and LoadData in C#, with Engine.Out redirected to capture
 * what they log. Result slots are keyed by world*4 + level, counting worlds from 0: world 0 level
 * 4 writes raceTime_4, and world 4 level 4 writes raceChampionshipTime_20.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 7 and 9: the race in a level scene of the start, then GameManager's rules.
public class RaceTests
{
	// From the splash to level 1 of world 1 (or another unlocked button), then the given commands.
	static string RaceIn(string button, params string[] commands)
	{
		// Any button other than W1Lvl1 gets worldUnlocked 5 and levelUnlocked 4 set on the splash,
		// which opens it. The waits give the menu, level select and the level scene time to load.
		string unlock = button == "W1Lvl1" ? "" : "set GameManager GameManager worldUnlocked 5\nset GameManager GameManager levelUnlocked 4\n";
		return GameSession.Play("wait 4\n" + unlock + "press ButtonLevels\nwait 2\npress " + button + "\nwait 3\n" + string.Join("\n", commands));
	}

	static string Race(params string[] commands)
	{
		return RaceIn("W1Lvl1", commands);
	}

	static int Count(string output, string line)
	{
		// Lines are trimmed before comparing, so indented detail lines match too.
		return output.Split('\n').Count(l => l.Trim() == line);
	}

	[Fact]
	public void CoinScoresTenWithItsSound()
	{
		// A coin adds 10 to the current and total score, plays Coin and is removed, so show Coin
		// reports no such object.
		string o = Race("touch Player CoinDetector", "wait 0.1", "show LevelManager", "show Coin");
		Assert.Contains("PlayOneShot Coin", o);
		Assert.Contains("LevelManager numLives=5 currentScore=10 totalScore=10", o);
		Assert.Contains("error: no Coin", o);
	}

	[Fact]
	public void SuperPickupAddsALifeAndTheSuperLook()
	{
		string o = Race("touch Player SuperPickupDetector", "show Player");
		Assert.Contains("PlayOneShot Coin", o);
		// The super pickup scales the player by 1.5 and adds a life, 5 to 6.
		Assert.Contains("scale 1.5,1.5,1.5", o);
		Assert.Contains("PlayerStatus numLives=6", o);
	}

	[Fact]
	public void ExtraLifeAddsALife()
	{
		string o = Race("touch Player ExtraLifeDetector", "wait 0.1", "show LevelManager", "show ExtraLife");
		Assert.Contains("PlayOneShot Coin", o);
		Assert.Contains("LevelManager numLives=6", o);
		Assert.Contains("error: no ExtraLife", o);
	}

	[Fact]
	public void GoalCoinSoundsAndGoes()
	{
		string o = Race("touch Player GoalCoinDetector", "wait 0.1", "show GoalCoin");
		Assert.Contains("PlayOneShot Coin", o);
		Assert.Contains("error: no GoalCoin", o);
	}

	[Fact]
	public void PopupPlatformPopsItsPickupAndBumps()
	{
		string o = Race("touch Player PopupDetector", "wait 0.15", "show PopupPlatform", "show PopupCoin(Clone)", "wait 0.2", "show PopupPlatform");
		// After 0.15 seconds the platform stands 0.25 above its rest at y 3, with the popped coin
		// at y 4.5. After 0.2 more seconds it is back at 3.
		Assert.Contains("PopupPlatform at 40,3.25,0", o);
		Assert.Contains("PopupCoin(Clone) at 40,4.5,0 turn 0,0,0 active", o);
		Assert.Contains("PopupPlatform at 40,3,0", o);
	}

	[Fact]
	public void BreakingPlatformBreaks()
	{
		string o = Race("touch Player BreakDetector", "wait 0.15", "show BreakEffect(Clone)", "show BreakPlatform");
		// The break effect appears at the platform's place, 60,3,0, and the platform is gone.
		Assert.Contains("BreakEffect(Clone) at 60,3,0", o);
		Assert.Contains("error: no BreakPlatform", o);
	}

	[Fact]
	public void StompKillsTheEnemyScoresAndShowsTheScoreSprite()
	{
		string o = Race("touch Player EnemyTop", "wait 0.3", "show", "show LevelManager", "show EnemyTop", "wait 1", "show", "show Enemy");
		// The stomp bounces the player up with a vertical velocity of 5.
		Assert.Equal(5, GameObject.Find("Player").GetComponent<Rigidbody2D>().velocity.y);
		// Only output before the enemy is reported gone is searched for the kill's score label,
		// score 1 and the disabled collider. The label appears exactly once in the whole trace.
		string during = o.Substring(0, o.IndexOf("error: no Enemy"));
		Assert.Contains("label ScoreValueLabel: x1", during);
		Assert.Contains("sprite ScoreValueSprite: score_value (1,1,1,0.63)", during);
		Assert.Contains("currentScore=1", during);
		Assert.Contains("BoxCollider2D (disabled)", during);
		Assert.Equal(1, Count(o, "label ScoreValueLabel: x1"));
	}

	[Fact]
	public void StompShortOfTheKillTintsTheEnemyUntilItRecovers()
	{
		// The enemy needs two stomps here, so one stomp only tints it red. It is white again 0.6
		// seconds later and still active.
		Race("set EnemyTop EnemyDetector numCollisionsToDie 2", "touch Player EnemyTop", "wait 0.5");
		SpriteRenderer look = GameObject.Find("Enemy").GetComponent<SpriteRenderer>();
		Assert.Equal(Color.red, look.color);
		Engine.Run(0.6f);
		Assert.Equal(Color.white, look.color);
		Assert.True(look.gameObject.activeSelf);
	}

	[Fact]
	public void SideHitCostsALifeAndRespawns()
	{
		// The player is placed at 50,1,0 before each hit. The first hit costs a life (5 to 4),
		// vibrates and respawns the player at 0,1,0. The second touch is refused because no
		// enabled collider is found, and Vibrate appears once.
		string o = Race("set Player Transform position 50,1,0", "touch Player EnemySide", "show Player",
			"set Player Transform position 50,1,0", "touch Player EnemySide");
		Assert.Equal(1, Count(o, "Vibrate"));
		Assert.Contains("Player at 0,1,0", o);
		Assert.Contains("Touch: no enabled Collider2D on both sides", o);
		Assert.Contains("PlayerStatus numLives=4 currentScore=0", o);
	}

	[Fact]
	public void EndPointWinsTheRace()
	{
		// One coin, then the end point: level score 10, a time of about a second, the Victory
		// sound, music stopped and the timer disabled. The leaderboard gets 9, level 2 unlocks,
		// and the score is saved as totalScore and currentScore0.
		string o = Race("touch Player CoinDetector", "wait 0.1", "touch Player EndPoint", "wait 4", "show", "show TimeCounter");
		Assert.Contains("sprite TitleCompleted: level_completed", o);
		Assert.Contains("label LabelLevelScore: LvlScore: 10", o);
		Assert.Contains("label LabelTime: Time: 00:01", o);
		Assert.Contains("label LabelContinue: Continue", o);
		Assert.Contains("PlayOneShot Victory", o);
		Assert.Contains("music World1 stopped", o);
		Assert.Contains("Google Play Games: score 9 reported to LEADERBOARD_ID_W1_L1", o);
		Assert.Contains("TotalTimeCounter (disabled)", o);
		Assert.Equal(2, GameManager.instance.levelUnlocked);
		Assert.Equal(10, PlayerPrefs.GetInt("totalScore"));
		Assert.Equal(10, PlayerPrefs.GetInt("currentScore0"));
	}

	[Fact]
	public void LastLifeLostLosesTheRace()
	{
		// With one life left, a side hit ends the race as failed. Continue then reads Retry, and
		// pressing it reloads scene 5 with five lives and no new unlock.
		string o = Race("set Player PlayerStatus numLives 1", "touch Player EnemySide", "wait 4", "show", "press ButtonContinue", "wait 2", "show Player");
		Assert.Contains("sprite TitleFailed: level_failed", o);
		Assert.Contains("label LabelLives: Lives: 0", o);
		Assert.Contains("label LabelContinue: Retry", o);
		Assert.DoesNotContain("PlayOneShot Victory", o);
		Assert.Equal(1, GameManager.instance.levelUnlocked);
		Assert.Contains("Loading scene number: 5", o);
		Assert.Contains("PlayerStatus numLives=5 currentScore=0", o);
	}

	[Fact]
	public void LastLevelOfTheFifthWorldShowsTheFinishedGamePanel()
	{
		// Finishing world 5's last level shows the finished-game panel instead of the end panel,
		// raises no exception, and stores the time under currentTime4 and raceChampionshipTime_20.
		string o = RaceIn("W5Lvl4", "touch Player EndPoint", "wait 4", "show PanelFinishedGame", "show PanelEndGame");
		Assert.Contains("PanelFinishedGame at 0,0,0 turn 0,0,0 active", o);
		Assert.Contains("PanelEndGame at 0,0,0 turn 0,0,0 inactive", o);
		Assert.Contains("Level Completed", o);
		Assert.True(PlayerPrefs.GetFloat("currentTime4") > 1);
		Assert.DoesNotContain("Exception", o);
		Assert.NotEqual(0, PlayerPrefs.GetInt("raceChampionshipTime_20"));
	}

	// GameManager's rules, called in C# with the main menu up.
	static GameManager Menu(StringWriter output)
	{
		// Plays up to the main menu, then sends all later engine output to the given writer.
		GameSession.Play("wait 4");
		Engine.Out = output;
		return GameManager.instance;
	}

	[Fact]
	public void FinishingLevelsUnlocksTheNextLevelThenTheNextWorld()
	{
		var output = new StringWriter();
		GameManager gm = Menu(output);
		// Completing levels 1 to 4 of world 0 sets worldUnlocked to 2, resets levelUnlocked to 1,
		// and moves the 0-based selection to world 1, level 1, which is not yet complete.
		gm.SetSelectedWorld(0);
		for (int level = 1; level <= 4; level++)
		{
			gm.SetSelectedLevel(level);
			gm.LevelComplete(100, 10);
		}
		Assert.Equal(2, gm.worldUnlocked);
		Assert.Equal(1, gm.levelUnlocked);
		Assert.Equal(1, gm.GetSelectedWorld());
		Assert.Equal(1, gm.GetSelectedLevel());
		Assert.False(gm.GetIsLevelComplete(1));
		Assert.Contains("achievement ACHIEVEMENT_ID_WORLD_1 unlocked", output.ToString());
		Assert.Equal(2, PlayerPrefs.GetInt("worldUnlocked"));
		// The last world reports its achievement, keeps its selection and its levels open: there is
		// no next world.
		gm.worldUnlocked = 5;
		for (int level = 1; level <= 4; level++)
		{
			gm.SetSelectedWorld(4);
			gm.SetSelectedLevel(level);
			gm.LevelComplete(100, 10);
		}
		Assert.Contains("achievement ACHIEVEMENT_ID_WORLD_5 unlocked", output.ToString());
		Assert.Equal(4, gm.GetSelectedWorld());
		Assert.Equal(4, gm.levelUnlocked);
		// Slot 4*4 + 4 = 20 holds the time of 10.
		Assert.Equal(10, PlayerPrefs.GetInt("raceChampionshipTime_20"));
	}

	[Fact]
	public void ReplayKeepsTheBestScoreAndTimeAndTheUnlocks()
	{
		GameManager gm = Menu(new StringWriter());
		gm.SetSelectedWorld(0);
		gm.SetSelectedLevel(1);
		// Replaying level 1 keeps the better score, 100 over 80, and the shorter time, 40 over 50,
		// and leaves levelUnlocked at 2.
		gm.LevelComplete(100, 50);
		gm.SetSelectedLevel(1);
		gm.LevelComplete(80, 40);
		Assert.Equal(100, gm.raceSuccessChampionship[1]);
		Assert.Equal(40, gm.raceSuccessChampionshipTime[1]);
		Assert.Equal(2, gm.levelUnlocked);
		Assert.Equal(100, PlayerPrefs.GetInt("raceChampionship_1"));
	}

	[Fact]
	public void QuickRaceKeepsItsResultsInItsOwnSlotsAndUnlocksTheNextWorld()
	{
		GameManager gm = Menu(new StringWriter());
		// In QuickRace a finished level counts as complete at once, and its time goes to the
		// raceTime_ slot while the championship slot stays 0. World 2 still unlocks.
		gm.gameModeChoosed = GameManager.modeChoosed.QuickRace;
		gm.SetSelectedWorld(0);
		for (int level = 1; level <= 4; level++)
		{
			gm.SetSelectedLevel(level);
			gm.LevelComplete(100, 50);
			if (level == 1) Assert.True(gm.GetIsLevelComplete(1));
		}
		Assert.Equal(50, PlayerPrefs.GetInt("raceTime_4"));
		Assert.Equal(0, gm.raceSuccessChampionshipTime[4]);
		Assert.Equal(2, gm.worldUnlocked);
	}

	[Fact]
	public void LeaderboardGetsScoreLessHalfTheTimeOnTheLevelsBoard()
	{
		var output = new StringWriter();
		GameManager gm = Menu(output);
		gm.SetSelectedWorld(2);
		gm.SetSelectedLevel(3);
		// 500 - 100/2 = 450 goes to the world 3, level 3 board, world index 2. The second run, 10
		// - 100/2, is submitted as 0, and no second report follows.
		gm.LevelComplete(500, 100);
		gm.SetSelectedLevel(3);
		gm.LevelComplete(10, 100);
		string o = output.ToString();
		Assert.Contains("score 450 reported to LEADERBOARD_ID_W3_L3", o);
		Assert.Contains("Submitting Score: 0 World: 2 Level: 3", o);
		Assert.Equal(1, o.Split('\n').Count(l => l.Contains(" reported to ")));
	}

	[Fact]
	public void CorruptSaveIsResetAndTheFifthWorldLoads()
	{
		GameManager gm = Menu(new StringWriter());
		// A save with valid values loads as stored.
		PlayerPrefs.SetInt("currentScore4", 7);
		gm.LoadData();
		Assert.Equal(7, gm.currentScore[4]);

		// worldUnlocked 0 is refused. The save is reset to world and level 1 with zero times and
		// scores, and the reset is written back.
		PlayerPrefs.SetInt("levelUnlocked", 3);
		PlayerPrefs.SetInt("raceChampionshipTime_1", 30);
		PlayerPrefs.SetInt("worldUnlocked", 0);
		gm.LoadData();
		Assert.Equal(1, gm.worldUnlocked);
		Assert.Equal(1, gm.levelUnlocked);
		Assert.Equal(0, gm.raceSuccessChampionshipTime[1]);
		Assert.Equal(0, gm.currentScore[4]);
		Assert.Equal(1, PlayerPrefs.GetInt("worldUnlocked"));

		// Zero lives also trigger a reset: lives return to 5, and the stored total score of 300 is
		// not kept.
		PlayerPrefs.SetInt("totalScore", 300);
		PlayerPrefs.SetInt("playerNumLives", 0);
		gm.LoadData();
		Assert.Equal(5, gm.numLives);
		Assert.Equal(0, gm.totalScore);
	}
}
