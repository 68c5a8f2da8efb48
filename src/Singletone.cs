using UnityEngine;

/// <summary>
/// Base of the classes that live once in the game (GameManager, Singleton, LevelManager).
/// </summary>
public class Singletone<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	/// <summary>
	/// The live object of T, or null when there is none. A destroyed object compares equal to null,
	/// so after a scene load the new one is looked up again.
	/// </summary>
	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)FindObjectOfType(typeof(T));
			}
			return _instance;
		}
	}
}
