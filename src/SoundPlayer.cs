using UnityEngine;

/// <summary>
/// Sound effects of the race, played at the FX volume of the settings.
/// </summary>
public class SoundPlayer : MonoBehaviour {
	public AudioClip coinClip;
	public AudioClip victoryClip;
	private AudioSource myAudioSource;

	void Start () {
		myAudioSource = GetComponent<AudioSource>();
	}

	public void PlayCoin(){
		myAudioSource.PlayOneShot(coinClip, Singleton.instance.volumeFX);
	}

	// The music plays on the GameManager's audio source
	public void StopMusic(){
		GameManager.instance.GetComponent<AudioSource>().Stop();
	}

	public void PlayVictory(){
		myAudioSource.PlayOneShot(victoryClip, Singleton.instance.volumeFX);
	}
}
