/*
 * Forward navigation button acting on sceneToGo when a press is released. Menu scenes load 0.5 s
 * later with the loading label shown. LeaderBoards and Achievements open the WelbeVo.PriledexUnit
 * UIs after 0.5 s, and MoreGames and Pro open external URLs. Game saves data and loads the
 * selected level's scene: a 0.1 s Invoke, then a 0.5 s coroutine wait. Other values do nothing.
 */
using UnityEngine;
using System.Collections;

public class ForwardButton : MonoBehaviour {
	public GameManager.Scenes sceneToGo;
	/// <summary>
	/// Found by name in Start, and its UILabel is enabled on every load path, so the scene needs an
	/// object named LabelMsgLoading.
	/// </summary>
	private GameObject msgLoading;

	void Start(){
		msgLoading = GameObject.Find("LabelMsgLoading");
	}

	void OnPress (bool isPressed){
		if (enabled) {
			if (!isPressed){
				switch (sceneToGo){
				case GameManager.Scenes.MainMenu:
				case GameManager.Scenes.SelectLevel:
				case GameManager.Scenes.Settings:
					Invoke("LoadNewScene",0.5f);
					break;
				case GameManager.Scenes.LeaderBoards:
					Invoke("LoadLeaderBoardsUI",0.5f);
					break;
				case GameManager.Scenes.Achievements:
					Invoke("LoadAchivmentsUI",0.5f);
					break;
				case GameManager.Scenes.MoreGames:
					Application.OpenURL("https://play.google.com/store/apps/developer?id=Altivasoft");
					break;
				case GameManager.Scenes.Game:
					Invoke("PlayGame",0.1f);
					break;
				case GameManager.Scenes.Pro:
					Application.OpenURL("https://play.google.com/store/apps/details?id=net.altivasoft.superbrandonpro");
					break;
				default:
					break;
				}
			}
		}
	}
	
	public void LoadNewScene(){
		msgLoading.GetComponent<UILabel>().enabled = true;
		Application.LoadLevel ((int)sceneToGo);
	}
	
	public void LoadLeaderBoardsUI()
	{
		WelbeVo.PriledexUnit.Leaderboards.Current.ShowOwnGUI();
	}
	
	public void LoadAchivmentsUI()
	{
		WelbeVo.PriledexUnit.Achievements.Current.ShowOwnGUI();
	}
	
	public void changeScene(GameManager.Scenes _sceneToGo){
		sceneToGo = _sceneToGo;
	}

	private void PlayGame(){
		int selectedWorld = GameManager.instance.GetSelectedWorld();
		int selectedLevel = GameManager.instance.GetSelectedLevel();
		// The scene number comes from the selected level alone; selectedWorld is only logged.
		int numScene = GameManager.instance.GetNumSceneByLevel(selectedLevel);

		msgLoading.GetComponent<UILabel>().enabled = true;
		GameManager.instance.SaveData();
		
		Debug.Log("Playing - W: " + selectedWorld + ", L: " + selectedLevel + " selected. Loading scene number: " + numScene);
		StartCoroutine("LoadSelectedLevel",numScene);
	}
	
	private IEnumerator LoadSelectedLevel(int _numScene){
		msgLoading.GetComponent<UILabel>().enabled = true;
		yield return new WaitForSeconds(.5f);
		Application.LoadLevel(_numScene);
	}
}
