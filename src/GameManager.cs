/*
 * Keeps the game's progress across scenes as a singleton: unlocked worlds and levels, the current
 * world and level selection, each mode's best score and time per race, lives and scores. Awake
 * reads it all from PlayerPrefs and SaveData writes it back. Scene indices are computed from the
 * selection, with menu scenes at or below baseLevel and each world's levels after them. When a
 * race is won, LevelComplete records the result, submits a leaderboard score, unlocks the next
 * level or world through CheckWorldUnlocked, advances the selection, saves and schedules an ad. On
 * each scene load the music switches between the menu track and the selected world's track.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using WelbeVo;

public class GameManager : Singletone<GameManager> 
{
	// CONSTANTES CON COMENTARIOS PARA EL EDITOR
	[Comment("Datos de los mundos", "Datos de los mundos usados internamente para por ahora sin uso", "Color.blue", 15)]
	public int Comentario2;

	// DATOS UTILIZADOS PARA CALCULAR LOS DATOS DEL JUEGO, USADOS INTERNAMENTE
	public int numWorlds = 5;
	/// <summary>
	/// Together with numWorlds this sizes the race arrays to numWorlds*levelsPerWorld+1 entries.
	/// The leaderboard and achievement switches below cover only five worlds of four levels each.
	/// </summary>
	public int levelsPerWorld = 4;

	[System.Serializable]
	public class levelData{
		public Texture2D levelTexture;
		public string levelName;
	}

	public levelData[] LevelData;

	// CONSTANTES CON COMENTARIOS PARA EL EDITOR
	[Comment("Gestion de la Partida", "Datos a utiolizar para configurar la partida y datos del usuario a guardar", "Color.blue", 15)]
	public int Comentario3;

	// DATOS GUARDADOS ON SAVEDATA
	private int bikesUnlocked;
	/// <summary>
	/// worldUnlocked is one-based, so 1 means only the first world is open, while worldSelected is
	/// zero-based. levelUnlocked is the highest open level, from 1 to levelsPerWorld, of the newest
	/// unlocked world only.
	/// </summary>
	public int worldUnlocked;
	public int levelUnlocked;
	public int numLives = 5;
	/// <summary>
	/// Race arrays are indexed world*levelsPerWorld+level with a 1-based level, so index 0 is never
	/// used; for example world 2 level 3 is slot 11. A time of 0 means the race was never finished.
	/// </summary>
	public int[] raceSuccessChampionship;
	public int[] raceSuccessChampionshipTime;
	private int[] raceSuccess;
	private int[] raceSuccessTime;


	// CONSTANTES CON COMENTARIOS PARA EL EDITOR
	[Comment("Datos del juego en curso", "Datos del juego salvados en la ultima partida", "Color.blue", 15)]
	public int Comentario4;

	// DATOS DE LA PARTIDA EN CURSO
	public float[] currentTime = new float[5];
	/// <summary>
	/// currentTime and currentScore hold one slot per world, indexed by worldSelected. LoadData
	/// reads numWorlds slots, so numWorlds must not exceed their length of 5.
	/// </summary>
	public int[] currentScore = new int[5];
	public string playerName;
	public enum modeChoosed
	{
	QuickRace,
	Championship
	}
	public modeChoosed gameModeChoosed = modeChoosed.Championship;
	public int totalScore;
	public string roomName;
	public int worldSelected;
	public int levelSelected;
	/// <summary>
	/// Scene indices up to baseLevel are menus and level scenes start after it, so world 0 level 1
	/// is scene 5.
	/// </summary>
	private const int  baseLevel = 4;

	/// <summary>
	/// Counts the ads ShowPubli has shown during this run so it can alternate formats; it is not
	/// saved.
	/// </summary>
	private int adCount=0;


	public enum Scenes
	{
		PreLoad,
		Quit,
		MainMenu,
		SelectLevel,
		Settings,
		LeaderBoards,
		Achievements,
		MoreGames,
		Game,
		Pause,
		Pro,

	}


	/// <summary>
	/// Loading in Awake makes the saved state available before Start methods in the scene read it,
	/// such as LevelManager reading numLives and totalScore.
	/// </summary>
	void Awake(){
		LoadData();
	}

	void OnApplicationQuit(){ 
		System.GC.Collect();
	}

	void OnLevelWasLoaded(int level)
	{
		// Control de musica
		
		AudioClip clip = this.GetComponent<AudioSource>().clip;
		// Scenes up to baseLevel share the menu track, and later scenes use the selected world's
		// track, so musicaIngame needs one entry per world.
		GetComponent<AudioSource> ().clip = level <= baseLevel ? Singleton.instance.musicaMenu : Singleton.instance.musicaIngame[GameManager.instance.GetSelectedWorld()];
		// Scenes 0 and 1 (PreLoad and Quit in the Scenes enum) get no music.
		if (Application.loadedLevel <= 1)
		{	
			GetComponent<AudioSource> ().clip = null;
		}
		
		// Comparing with the previous clip keeps the same track playing, without a restart, when
		// moving between menu scenes. A changed clip is started after a short delay, or stopped
		// when it was cleared.
		if(clip != GetComponent<AudioSource> ().clip){
			if (Application.loadedLevel > 1)
			{
				Debug.Log ("Playing music in level " + Application.loadedLevel);
				StartCoroutine (PlayMusic());
			}
			else
			{
				Debug.Log ("Stopping music in level " + Application.loadedLevel);
				GetComponent<AudioSource> ().Stop();
			}
		}
		else if(!GetComponent<AudioSource> ().isPlaying)
		{
			StartCoroutine (PlayMusic());
		}
	}

	/// <summary>
	/// Starts the current clip 0.2 seconds later, from a coroutine on this object.
	/// </summary>
	IEnumerator PlayMusic(){
		yield return new WaitForSeconds(0.2f);
		GetComponent<AudioSource> ().Play();
	}

	// Establecer el mundo seleccionado
	public void SetSelectedWorld(int _worldSelected)
	{
		worldSelected = _worldSelected;
	}

	// Obtener el mundo seleccionado
	public int GetSelectedWorld()
	{
		return worldSelected;
	}

	// Establecer el nivel seleccionado
	public void SetSelectedLevel(int _levelSelected)
	{
		levelSelected = _levelSelected;
	}

	public int GetSelectedLevel()
	{
		return levelSelected;
	}

	/// <summary>
	/// Converts the one-based worldUnlocked to the zero-based index of the newest open world; for
	/// example worldUnlocked 3 gives 2.
	/// </summary>
	public int GetWorld()
	{
		return worldUnlocked - 1;
	}

	public int GetLevel()
	{
		return levelUnlocked;
	}

	/// <summary>
	/// Example: worldSelected 1 and level 2 give 1*4 + 2 + 4 = scene 10.
	/// </summary>
	public int GetNumSceneByLevel(int level)
	{
		return (worldSelected * levelsPerWorld) + level + baseLevel; 
	}

	/// <summary>
	/// Moves the selection itself, so each call advances one level. It returns a scene index, or
	/// MainMenu (2) when the next level is not unlocked. Example: world 0 level 4 with
	/// worldUnlocked 2 wraps to world 1 level 1 and returns 9.
	/// </summary>
	public int GetNextScene()
	{
		levelSelected++;
		// Si se ha completado todos los mundos, vamos al menu principal
		// (levelUnlocked counts the levels of the newest world only; older worlds are all open)
		if(worldSelected + 1 == worldUnlocked && levelSelected > levelUnlocked){
			return (int)Scenes.MainMenu;
		}
		
		// Establecer mundo y nivel a cargar
		if(levelSelected > levelsPerWorld){
			levelSelected = 1;
			worldSelected++;
			if(worldSelected > worldUnlocked){
				return (int)Scenes.MainMenu;
			}
		}
		
		return (worldSelected * levelsPerWorld) + levelSelected + baseLevel;
	}

	/// <summary>
	/// A race counts as complete when the time slot of the current mode is non-zero; level is
	/// 1-based and the world is the selected one.
	/// </summary>
	public bool GetIsLevelComplete(int level)
	{
		if(gameModeChoosed == modeChoosed.Championship)
		{
			// Same slot as LevelComplete and CheckWorldUnlocked: world*levelsPerWorld + level.
			return (raceSuccessChampionshipTime[(worldSelected * levelsPerWorld) + level] != 0);
		}
		else
		{
			return (raceSuccessTime[(worldSelected * levelsPerWorld) + level] != 0);
		}

	}

	/// <summary>
	/// puntuation and time are the race result; LevelManager passes its elapsed time truncated to
	/// an int.
	/// </summary>
	public void LevelComplete(int puntuation, int time)
	{
		Debug.Log("Level Completed");

		// Desbloqueo de mundo y nivel desde el que se juega
		if(worldSelected+1 == worldUnlocked && levelUnlocked < levelSelected+1){
			levelUnlocked = levelSelected+1;
			levelUnlocked = Mathf.Clamp(levelUnlocked, 1, levelsPerWorld);
		}

		// Score and time both keep their best value in the arrays of the mode played: the highest
		// score and the lowest time (0 is an unfinished race, so the first time always goes in).
		int[] raceScores = gameModeChoosed == modeChoosed.Championship ? raceSuccessChampionship : raceSuccess;
		int[] raceTimes = gameModeChoosed == modeChoosed.Championship ? raceSuccessChampionshipTime : raceSuccessTime;
		raceScores[(worldSelected * levelsPerWorld) + levelSelected] = Mathf.Max(raceScores[(worldSelected * levelsPerWorld) + levelSelected], puntuation);
		raceTimes[(worldSelected * levelsPerWorld) + levelSelected] = raceTimes[(worldSelected * levelsPerWorld) + levelSelected] == 0 ? time : Mathf.Min(raceTimes[(worldSelected * levelsPerWorld) + levelSelected], time);
		// The leaderboard score is points minus half the time; 1000 points in 120 gives 940. This
		// runs before levelSelected moves on, so the race just played picks the leaderboard.
		SubmitScoreGooglePlayAndroid((int)((puntuation) - (time * 0.5f)));

		// Carga de un nuevo nivel, solo si no se ha completado el mundo
		levelSelected++;
		// The clamp keeps a level-4 win at 4, which CheckWorldUnlocked must see to test the whole
		// world, so this step has to come before that call.
		levelSelected = Mathf.Clamp(levelSelected, 1, levelsPerWorld);

		// Desbloqueo de mundo 
		if(CheckWorldUnlocked()){
			// Report achievement to platform
			ReportAchievement(worldSelected);

			// The last world has no next one to move to.
			worldSelected = Mathf.Min(worldSelected + 1, numWorlds - 1);
			levelSelected = 1;
		}

		// Saving after every selection change stores the next level to play rather than the
		// finished one.
		SaveData();
		// ShowPubli is invoked by name half a second later, so renaming that method means changing
		// this string too.
		Invoke("ShowPubli", .5f);
	}

	public void ShowPubli()
	{
		// Alternates formats: even counts, including the first ad of a run, show an interstitial
		// and odd counts show a skippable video.
		if(adCount % 2 ==0)
		{
			PriledexUnit.Ads.ShowInterstitial();
		}
		else
		{
			PriledexUnit.Ads.ShowSkippableVideo();
		}
		adCount++;

	}

	/// <summary>
	/// Returns true only when finishing the last level of a fully completed world opens a new
	/// world. If the next world was already open, it moves the selection there itself and returns
	/// false, so LevelComplete reports no achievement.
	/// </summary>
	private bool CheckWorldUnlocked()
	{
		bool unlocked = true;
		bool isNewWorldUnlocked = false;

		// Si no se ha completado el mundo, pasamos de largo
		if(levelSelected != levelsPerWorld){
			return false;
		}

		// Comprobamos que el mundo esta completo
		for(int i = 1; i <= levelsPerWorld && unlocked; i++)
		{
			// Uses the mode-dependent check, so a world completed in one mode does not count for
			// the other.
			if(!GetIsLevelComplete(i))
				unlocked = false;
		}

		// Añadimos el mundo en desbloqueados si hace falta
		if(unlocked)
		{	
			// worldSelected+2 is the one-based number of the next world; for example finishing
			// world 0 unlocks world 2. The clamp stops it past numWorlds, and the last world,
			// which unlocks no other, keeps its levels open.
			if(worldUnlocked < worldSelected+2)
			{
				worldUnlocked = worldSelected+2;
				worldUnlocked = Mathf.Clamp(worldUnlocked, 1, numWorlds);
				if(worldSelected+1 < numWorlds) levelUnlocked = 1;
				isNewWorldUnlocked = true;
			}
			else
			{
				worldSelected = Mathf.Min(worldSelected + 1, numWorlds - 1);
				levelSelected = 1;
			}

		}
		return isNewWorldUnlocked;
	}

	// Submit score to Google Play
	void SubmitScoreGooglePlayAndroid(int scoreTime)
	{		
		// A result goes negative when half the time exceeds the points, for example 100 points in
		// 300 gives -50. It becomes 0 here and is then not submitted.
		scoreTime = Mathf.Clamp(scoreTime, 0, int.MaxValue);
		
		Debug.Log("Submitting Score: " + scoreTime + " World: " + worldSelected + " Level: " + levelSelected);
		if(scoreTime == 0) return;


		// Only worlds 0-4 with levels 1-4 have a leaderboard; any other pair submits nothing.
		switch (worldSelected)
		{
		case 0:
			switch (levelSelected)
			{
			case 1:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W1_L1", scoreTime);
				break;
			case 2:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W1_L2", scoreTime);
				break;
			case 3:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W1_L3", scoreTime);
				break;
			case 4:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W1_L4", scoreTime);
				break;
			}
				
			break;
		case 1:
			switch (levelSelected)
			{
			case 1:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W2_L1", scoreTime);
				break;
			case 2:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W2_L2", scoreTime);
				break;
			case 3:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W2_L3", scoreTime);
				break;
			case 4:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W2_L4", scoreTime);
				break;
			}

			break;
		case 2:
			switch (levelSelected)
			{
			case 1:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W3_L1", scoreTime);
				break;
			case 2:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W3_L2", scoreTime);
				break;
			case 3:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W3_L3", scoreTime);
				break;
			case 4:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W3_L4", scoreTime);
				break;
			}
				
			break;
		case 3:
			switch (levelSelected)
			{
			case 1:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W4_L1", scoreTime);
				break;
			case 2:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W4_L2", scoreTime);
				break;
			case 3:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W4_L3", scoreTime);
				break;
			case 4:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W4_L4", scoreTime);
				break;
			}
				
			break;
		case 4:
			switch (levelSelected)
			{
			case 1:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W5_L1", scoreTime);
				break;
			case 2:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W5_L2", scoreTime);
				break;
			case 3:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W5_L3", scoreTime);
				break;
			case 4:
				PriledexUnit.Leaderboards.Current.ReportOwnScore("LEADERBOARD_ID_W5_L4", scoreTime);
				break;
			}
			break;
		}
	} 

	void SubmitScoreGooglePlayIOS(int scoreTime)
	{		
	} 

	/// <summary>
	/// world is zero-based, so 0 unlocks the first world's achievement; values outside 0-4 report
	/// nothing.
	/// </summary>
	void ReportAchievement(int world)
	{
		// Report achievement
		Debug.Log("Reportando logro de desbloqueo a GooglePlay. World: " + (world+1));

	switch (world)
		{
		case 0:
			PriledexUnit.Achievements.Current.UnlockAchievement("ACHIEVEMENT_ID_WORLD_1");
			break;
		case 1:
			PriledexUnit.Achievements.Current.UnlockAchievement("ACHIEVEMENT_ID_WORLD_2");
			break;
		case 2:
			PriledexUnit.Achievements.Current.UnlockAchievement("ACHIEVEMENT_ID_WORLD_3");
				break;
		case 3:
			PriledexUnit.Achievements.Current.UnlockAchievement("ACHIEVEMENT_ID_WORLD_4");
				break;
		case 4:
			PriledexUnit.Achievements.Current.UnlockAchievement("ACHIEVEMENT_ID_WORLD_5");
				break;
		}

	}

	// Load saved data
	public void LoadData()
	{
		// When a key is absent, its value falls back to the new-game default.
		numLives = PlayerPrefs.GetInt("playerNumLives", 5);
		totalScore = PlayerPrefs.GetInt("totalScore", 0);
		for(int i = 0; i < numWorlds; i++){
			currentScore[i] = PlayerPrefs.GetInt("currentScore" + i, 0);
			currentTime[i] = PlayerPrefs.GetFloat("currentTime" + i, 0);
		}

		// The mode is stored as 0 or 1; any other stored value leaves gameModeChoosed at its
		// current value.
		int intSelectedMode = PlayerPrefs.GetInt("gameModeChoosed", 1);
		if(intSelectedMode == 0)
		{
			gameModeChoosed = modeChoosed.QuickRace;
		}
		if(intSelectedMode == 1)
		{
			gameModeChoosed = modeChoosed.Championship;
		}

		worldUnlocked = PlayerPrefs.GetInt("worldUnlocked", 1);
		bikesUnlocked = PlayerPrefs.GetInt("bikesUnlocked", 1);
		levelUnlocked = PlayerPrefs.GetInt("levelUnlocked", 1);

		worldSelected = PlayerPrefs.GetInt ("worldSelected", 0);
		levelSelected = PlayerPrefs.GetInt ("levelSelected", 1);
		Debug.Log ("Load levelSelected: " + levelSelected);

		// The race arrays are created here with slot 0 unused, so LoadData must run before
		// anything reads them or before ResetSaveData writes them. Missing race keys read as 0,
		// which means not finished.
		raceSuccess = new int[(numWorlds*levelsPerWorld) +1];
		raceSuccessChampionship = new int[(numWorlds*levelsPerWorld) +1];
		raceSuccessTime = new int[(numWorlds*levelsPerWorld) +1];
		raceSuccessChampionshipTime = new int[(numWorlds*levelsPerWorld) +1];
		for(int i = 1; i <= (levelsPerWorld * numWorlds); i++){
			raceSuccess[i] = PlayerPrefs.GetInt("race_" + i);
			raceSuccessChampionship[i] = PlayerPrefs.GetInt("raceChampionship_" + i);
			raceSuccessTime[i] = PlayerPrefs.GetInt("raceTime_" + i);
			raceSuccessChampionshipTime[i] = PlayerPrefs.GetInt("raceChampionshipTime_" + i);
		}
		
		// An unlock value of 0 or no lives left resets the whole save, including all race records.
		if(worldUnlocked == 0 || levelUnlocked == 0)
		{
			ResetSaveData();
		}
		if(numLives <= 0)
		{
			ResetSaveData();
		}
	}
	
	/// <summary>
	/// Writes a single key; SaveData calls this and the other partial savers as well.
	/// </summary>
	public void SavePlayerLives()
	{
		PlayerPrefs.SetInt("playerNumLives", numLives);
	}
	
	public void SaveTotalScore()
	{
		PlayerPrefs.SetInt("totalScore", totalScore);
	}
	
	/// <summary>
	/// The slot is chosen by the selected world, so currentScore and currentTime must have at least
	/// as many entries as there are worlds (numWorlds, 5).
	/// </summary>
	public void SaveScoreTime()
	{
		int world = GetSelectedWorld();
		PlayerPrefs.SetInt("currentScore" + world, currentScore[world]);
		PlayerPrefs.SetFloat("currentTime" + world, currentTime[world]);

	}

	public void SaveSelectedLevel()
	{
		PlayerPrefs.SetInt("worldSelected", worldSelected);
		PlayerPrefs.SetInt("levelSelected", levelSelected);
		Debug.Log ("Save levelSelected: " + levelSelected);
	}

	// Save all game data
	public void SaveData()
	{
		// Writes every persisted field under the keys LoadData reads, with the mode stored as 0 or
		// 1.
		SavePlayerLives();
		SaveScoreTime();
		PlayerPrefs.SetInt("totalScore", totalScore);


		if(gameModeChoosed == modeChoosed.QuickRace)
		{
			PlayerPrefs.SetInt("gameModeChoosed", 0);
		}
		if(gameModeChoosed == modeChoosed.Championship)
		{
			PlayerPrefs.SetInt("gameModeChoosed", 1);
		}

		PlayerPrefs.SetInt("worldUnlocked", worldUnlocked);
		PlayerPrefs.SetInt("bikesUnlocked", bikesUnlocked);
		PlayerPrefs.SetInt("levelUnlocked", levelUnlocked);

		SaveSelectedLevel ();

		// Slots 1 through numWorlds*levelsPerWorld match LoadData's loop; slot 0 is never stored.
		for(int i = 1; i <= (levelsPerWorld * numWorlds); i++){
			PlayerPrefs.SetInt("race_" + i, raceSuccess[i]);
			PlayerPrefs.SetInt("raceChampionship_" + i, raceSuccessChampionship[i]);
			PlayerPrefs.SetInt("raceTime_" + i, raceSuccessTime[i]);
			PlayerPrefs.SetInt("raceChampionshipTime_" + i, raceSuccessChampionshipTime[i]);
		}
	}
	
	// Reset save data to default
	public void ResetSaveData()
	{
		// Restores new-game values in memory, writes zeros to the per-race keys and clears the
		// in-memory records, then SaveData persists it all. The race arrays must already exist
		// from LoadData.
		numLives = 5;
		totalScore = 0;
		for(int i = 0; i < currentTime.Length; i++){
			currentTime[i] = 0;
			currentScore[i] = 0;
		}
		gameModeChoosed = modeChoosed.Championship;
		worldUnlocked = 1;
		bikesUnlocked = 1;
		levelUnlocked = 1;
		worldSelected = 0;
		levelSelected = 1;
		
		for(int i = 1; i <= (levelsPerWorld * numWorlds); i++){
			PlayerPrefs.SetInt("race_" + i, 0);
			PlayerPrefs.SetInt("raceTournament_" + i, 0);
			PlayerPrefs.SetInt("raceTime_" + i, 0);
			PlayerPrefs.SetInt("raceTournamentTime_" + i, 0);
			PlayerPrefs.SetInt("raceStars_" + i, 0);
			PlayerPrefs.SetInt("raceChampionshipStars_" + i, 0);
			raceSuccess[i] = 0;
			raceSuccessChampionship[i] = 0;
			raceSuccessTime[i] = 0;
			raceSuccessChampionshipTime[i] = 0;
		}

		SaveData();
	}

	public void ResetSaveData_New()
	{
		// Resets only lives, scores and mode. Unlocked worlds and levels, the selection, race
		// records and currentTime are kept.
		numLives = 5;
		totalScore = 0;
		for(int i = 0; i < currentTime.Length; i++){
			currentScore[i] = 0;
		}
		gameModeChoosed = modeChoosed.Championship;
		SaveData();
	}

	//implementacion de nombre de la habitacion
	public string GetRoomName()
	{

		// The room name is only stored and returned here; nothing else in this class uses it.
		return roomName;
	}

	public void SetRoomName(string name)
	{
		roomName = name;
	}

}
