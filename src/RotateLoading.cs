using UnityEngine;

public class RotateLoading : MonoBehaviour {

	[Range (-1f, +1f)]
	public float speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Speed in [-1, 1] gives up to 500 degrees per second. Its sign sets the direction.
		transform.Rotate (0f, 0f, 500f * speed * Time.deltaTime);
	}
}
