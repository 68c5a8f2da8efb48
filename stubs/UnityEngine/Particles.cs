// Stand-in for the Unity engine (UnityEngine): the legacy ParticleEmitter, keeping only whether it emits.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
