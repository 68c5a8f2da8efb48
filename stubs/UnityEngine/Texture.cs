// Stand-in for the Unity engine (UnityEngine): Texture and Texture2D, held as references only.
namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture { }
}
