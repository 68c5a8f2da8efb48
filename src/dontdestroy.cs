using UnityEngine;

public class dontdestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps this whole object, with its children, across scene loads.
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
