// Stand-in for the Unity engine (UnityEngine): 2D colliders, Rigidbody2D (velocity only) and the Collision2D a contact reports (contacts come from Engine.Touch).
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D { }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collision2D
	{
		internal Collision2D(Collider2D other) { collider = other; }
		public Collider2D collider { get; }
		public GameObject gameObject => collider.gameObject;
	}
}
