/*
 * Binds a volume slider to Singleton. Start sets the slider from the stored music or FX volume and
 * subscribes valueChange, which writes each new value back and saves it. For music it also applies
 * the value to GameManager's AudioSource. The Music slider also requests an interstitial in Start.
 */
using UnityEngine;

public class SaveVolumeSlider : MonoBehaviour {

	public enum sliderType { Music, FX}
	public sliderType SliderType;

	UISlider slider;
	// Use this for initialization
	void Start () {
		slider = GetComponent<UISlider>();
		EventDelegate.Add (slider.onChange, valueChange);
		switch(SliderType){
			case sliderType.Music:
			WelbeVo.PriledexUnit.Ads.ShowInterstitial();
				slider.value = Singleton.instance.volumeMusic;
				break;
			case sliderType.FX:
				slider.value = Singleton.instance.volumeFX;
				break;
		}
	}
	
	public void valueChange(){
		switch(SliderType){
		case sliderType.Music:
			// NGUI sets UIProgressBar.current to the slider raising onChange, so it holds the new
			// value.
			Singleton.instance.volumeMusic = UIProgressBar.current.value;
			Singleton.instance.SaveMusicVolume();
			GameManager.instance.gameObject.GetComponent<AudioSource>().volume  = Singleton.instance.volumeMusic;
			break;
		case sliderType.FX:
			Singleton.instance.volumeFX = UIProgressBar.current.value;
			Singleton.instance.SaveFXVolume();
			break;
		}
	}
}
