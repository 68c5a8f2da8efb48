// Stand-in for the standard-assets touch joystick: a stick position of -1..1 on each axis and
// whether a finger holds it.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Vector2 position;

	public bool IsFingerDown() { return position.x != 0 || position.y != 0; }

	// A finger holds every active touch joystick off centre, or lets go at (0, 0).
	public static void Stick(Vector2 v)
	{
		foreach (Joystick j in FindObjectsOfType<Joystick>())
			j.position = new Vector2(Mathf.Clamp(v.x, -1f, 1f), Mathf.Clamp(v.y, -1f, 1f));
	}
}
