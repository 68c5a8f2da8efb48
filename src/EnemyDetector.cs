using UnityEngine;
using System.Collections;

public class EnemyDetector : MonoBehaviour 
{
	/// <summary>
	/// Top hits needed to kill; values of 1 or less kill on the first stomp.
	/// </summary>
	[HideInInspector]
	public int numCollisionsToDie = 1;
	
	[HideInInspector]
	public float hitTime			= 1f;
	
	[HideInInspector]
	public int scoreValue			= 1;
	
	public bool isTopCollider		= false;
	int internalColCount			= 0;
	bool isDead						= false;
	
	private UISprite ScoreSprite;
	private UILabel ScoreLabel;

	/// <summary>
	/// Both score objects are looked up by name, so ScoreValueLabel must exist whenever
	/// ScoreValueSprite does. Half a second later the sprite is hidden and reset.
	/// </summary>
	IEnumerator Start()
	{
        var go = GameObject.Find("ScoreValueSprite");

	    if (go != null)
	    {
	        ScoreSprite = GameObject.Find("ScoreValueSprite").GetComponent<UISprite>();
	        ScoreLabel = GameObject.Find("ScoreValueLabel").GetComponent<UILabel>();

	        yield return new WaitForSeconds(0.5f);

	        ScoreSprite.gameObject.SetActive(false);
	        ScoreSprite.transform.localPosition = Vector3.zero;
	        ScoreSprite.color = Color.white;
	    }
	}
	
	/// <summary>
	/// Every player contact makes the player jump, from either collider. Later hits are ignored
	/// once isDead is set.
	/// </summary>
	void OnCollisionEnter2D (Collision2D coll)
	{
		// return when already dying
		if(isDead) return;

		// check collision with player
		if (coll.collider.tag == "Player") {
				
			// tell the player to jump
			coll.gameObject.SendMessage("Jump");
				
			// bottom colliders always kill the
			// enemy and the player
			if(!isTopCollider) {
					
				// tell the player to die
				coll.gameObject.SendMessage("PlayerDead");

				// disable all colliders	
				transform.parent.SendMessage("DisableAllCollidersTimed", 2f);
				
			// top colliders will only kill the enemy
			// with the given amount of hits		
			} else {
						
				// count every hit
				internalColCount++;
				
				// if the count is higher than the max amount
				// of hits to kill an enemy kill it
				if(internalColCount >= numCollisionsToDie) {
					
					// tell the script manager to count this enemy
					transform.parent.BroadcastMessage("EnemyDead");
						
					// give the player some points
					coll.gameObject.SendMessage("AddScore", scoreValue);
						
					// start the coroutine for the score effect
					StartCoroutine(EnableScoreSprite());
						
					// tell the script that this enemy has died
					isDead = true;
						
				// for the other hits let the enemy script
				// make some visual feedback
				} else {
						
					// call the hit method
					transform.parent.SendMessage("EnemyHitted", true);
						
					// start the coroutine for returning to normal
					StartCoroutine(BackToNormal());
				}
			}
		}
	}
	
	// return to the normal state after the defined amount of seconds
	IEnumerator BackToNormal()
	{
		// wait for the time
		yield return new WaitForSeconds(hitTime);
		
		// call the return to normal method		
		transform.parent.SendMessage("EnemyHitted", false);
	}
	
	// tell the script is dead
	public void EnemyDead()
	{
		// Reached through the parent's EnemyDead broadcast, so every detector under that parent
		// stops reacting once one of them kills the enemy.
		isDead = true;
	}
	
	/// <summary>
	/// Uses ScoreSprite and ScoreLabel found in Start, so the score objects must be present when an
	/// enemy dies.
	/// </summary>
	IEnumerator EnableScoreSprite()
	{
		// set the text of the score label
		ScoreLabel.text = "x" + scoreValue;

		// active the label
		ScoreSprite.gameObject.SetActive(true);
		
		// call the play method from the SpriteAnimation script
		ScoreSprite.gameObject.SendMessage("Play", true);
		
		// wait for the animation to be done
		yield return new WaitForSeconds(0.8f);
		
		// disable the gameobject again
		ScoreSprite.gameObject.SetActive(false);
		
		// reset position and alpha of the gameobject
		ScoreSprite.transform.localPosition = Vector3.zero;
		ScoreSprite.color = Color.white;
	}
}
