using UnityEngine;

/// <summary>
/// Score effect of ScoreValueSprite: while playing, the sprite rises and fades out. EnemyDetector
/// shows it, plays it and resets its position and colour.
/// </summary>
public class SpriteAnimation : MonoBehaviour {
	private float riseSpeed = 50.0f;
	private float fadeSpeed = 1.25f;
	private bool isPlaying = false;
	private UISprite mySprite;

	void Start () {
		mySprite = GetComponent<UISprite>();
	}

	public void Play(bool play){
		isPlaying = play;
	}

	void Update () {
		if (isPlaying) {
			transform.localPosition += new Vector3(0, riseSpeed * Time.deltaTime, 0);
			Color tempColor = mySprite.color;
			tempColor.a -= fadeSpeed * Time.deltaTime;
			mySprite.color = tempColor;
		}
	}
}
