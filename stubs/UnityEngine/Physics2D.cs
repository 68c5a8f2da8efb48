// Stand-in for the Unity engine (UnityEngine): 2D colliders, Rigidbody2D (velocity only) and the Collision2D a contact reports (contacts come from Engine.Touch).
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collision2D
	{
		internal Collision2D(Collider2D other, Collider2D own) { collider = other; otherCollider = own; }
		public Collider2D collider { get; }
		public Collider2D otherCollider { get; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}
}
