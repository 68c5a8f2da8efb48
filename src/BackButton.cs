/*
 * When an NGUI press is released, Quit exits the app and Game is ignored. Any other sceneToGo
 * loads the scene whose build index equals its enum value, with no delay.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {
	public GameManager.Scenes sceneToGo;
	
	void OnPress (bool isPressed){
		if (enabled) {
			if (!isPressed){
				switch (sceneToGo){
				case GameManager.Scenes.Quit:
					Application.Quit();
					break;
				case GameManager.Scenes.Game:
					break;
				default:
					LoadNewScene();
					break;
				}
			}
		}
	}
	
	public void LoadNewScene(){
		Application.LoadLevel ((int)sceneToGo);
	}
	
	public void LoadMainmenu(){
		Application.LoadLevel((int)GameManager.Scenes.MainMenu);
	}
	
	public void changeScene(GameManager.Scenes _sceneToGo){
		sceneToGo = _sceneToGo;
	}
}
