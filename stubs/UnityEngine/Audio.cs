// Stand-in for the Unity engine (UnityEngine): AudioClip (a named blank clip) and AudioSource (keeps its state and prints what plays).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip(name);
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { if (clip == null) return; isPlaying = true; Engine.Out.WriteLine("Play " + clip.name); }
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) Engine.Out.WriteLine("PlayOneShot " + clip.name); }
	}
}
