/*
 * Handles the device back key (Escape) each frame according to sceneToGo. Quit exits the app, Game
 * does nothing and Pause shows the pause panel. Any other value shows the loading label and loads
 * that scene half a second later.
 */
using UnityEngine;

public class AndroidBack : MonoBehaviour {
	public GameManager.Scenes sceneToGo;

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			switch (sceneToGo){
			case GameManager.Scenes.Quit:
				Application.Quit();
				break;
			case GameManager.Scenes.Game:
				break;
			case GameManager.Scenes.Pause:
				LevelManager.instance.GetPanelPause().SetActive(true);
				break;
			default:
				GameObject.Find("LabelMsgLoading").GetComponent<UILabel>().enabled = true;
				Invoke("LoadNewScene",0.5f);
				break;
			}
		}
	}
	
	public void LoadNewScene(){
		// The enum value is passed as a build index, so GameManager.Scenes values must match the
		// scenes' build order.
		Application.LoadLevel ((int)sceneToGo);
	}
	
	public void LoadMainmenu(){
		Application.LoadLevel((int)GameManager.Scenes.MainMenu);
	}
	
	public void changeScene(GameManager.Scenes _sceneToGo){
		sceneToGo = _sceneToGo;
	}
}
