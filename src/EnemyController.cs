using UnityEngine;
using System.Collections;

/// <summary>
/// On the enemy's root: receives the messages of its EnemyDetectors.
/// </summary>
public class EnemyController : MonoBehaviour {
	private Color hitColor = Color.red;
	/// <summary>
	/// Longer than the 0.8 s of the score effect, which runs on the enemy's detector.
	/// </summary>
	private float deadTime = 1.0f;

	// Tint the enemy while it is hit, white again when it returns to normal
	public void EnemyHitted(bool hitted){
		foreach(SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>()){
			sr.color = hitted ? hitColor : Color.white;
		}
	}

	public void DisableAllCollidersTimed(float time){
		StartCoroutine(DisableColliders(time));
	}

	IEnumerator DisableColliders(float time){
		Collider2D[] colliders = GetComponentsInChildren<Collider2D>();
		foreach(Collider2D col in colliders){
			col.enabled = false;
		}
		yield return new WaitForSeconds(time);
		foreach(Collider2D col in colliders){
			col.enabled = true;
		}
	}

	// The dead enemy stops colliding and is removed once the score effect is done
	public void EnemyDead(){
		foreach(Collider2D col in GetComponentsInChildren<Collider2D>()){
			col.enabled = false;
		}
		Destroy(gameObject, deadTime);
	}
}
