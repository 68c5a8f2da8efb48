using UnityEngine;

/// <summary>
/// Lives and score of the player in the race; LevelManager copies them every frame.
/// </summary>
public class PlayerStatus : MonoBehaviour {
	public int numLives;
	public int currentScore;
	private float jumpSpeed = 5.0f;
	private float superScale = 1.5f;
	private bool isSuper = false;
	private bool raceEnded = false;

	void Start () {
		numLives = GameManager.instance.numLives;
	}

	public void AddScore(int score){
		currentScore += score;
	}

	public void AddLive(){
		numLives++;
	}

	// The super pickup makes the player bigger, once
	public void ChangeToSuperBrandom(){
		if(!isSuper){
			isSuper = true;
			transform.localScale *= superScale;
		}
	}

	// Bounce up off an enemy, keeping the horizontal speed
	public void Jump(){
		Rigidbody2D myBody = GetComponent<Rigidbody2D>();
		myBody.velocity = new Vector2(myBody.velocity.x, jumpSpeed);
	}

	/// <summary>
	/// Costs a life unless invulnerable: back to the spawn point, or the race is lost with the last one.
	/// </summary>
	public void PlayerDead(){
		if(raceEnded || Singleton.instance.invulnerability){
			return;
		}
		Singleton.instance.Vibrate();
		numLives--;
		if(numLives > 0){
			transform.position = LevelManager.instance.GetRespawnPosition();
		}else{
			raceEnded = true;
			// LevelManager copies the lives in its Update; it saves the last one lost now
			LevelManager.instance.numLives = numLives;
			LevelManager.instance.EndGame(true);
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "EndPoint" && !raceEnded){
			raceEnded = true;
			LevelManager.instance.EndGame();
		}
	}
}
