/*
 * Result-screen title sprite. On enable it requests an interstitial and shows itself only when
 * level completion matches isLvlCompleSprite (true for the completed title, false for the failed
 * one). For a completed level it also enables the camera and particle emitters under "Star
 * Effects".
 */
using UnityEngine;

public class ShowTitleSprite : MonoBehaviour {

	public bool isLvlCompleSprite = true;
	GameObject Fireworks;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable () {
		Fireworks = GameObject.Find("Star Effects");
		
		if(Fireworks == null)
		{
			Debug.Log("Fireworks not found");
		}

		WelbeVo.PriledexUnit.Ads.ShowInterstitial();

		if (isLvlCompleSprite) {
			GetComponent<UISprite>().enabled = LevelManager.instance.IsLevelComplete() ? true : false;
		}
		else {
			GetComponent<UISprite>().enabled = LevelManager.instance.IsLevelComplete() ? false : true;
		}

		if (isLvlCompleSprite && LevelManager.instance.IsLevelComplete())
		{
			ActivateFireworks(true);
		}
	}
	
	private void ActivateFireworks (bool _active)
	{
		Camera fire_cam = Fireworks.GetComponentInChildren<Camera>(); 
		ParticleEmitter[] fireworks = Fireworks.GetComponentsInChildren<ParticleEmitter>();  
		
		fire_cam.enabled = _active;
		foreach(ParticleEmitter em in fireworks)
		{
			em.emit = _active;
		}
	}
}
