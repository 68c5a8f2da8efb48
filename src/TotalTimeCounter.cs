using UnityEngine;

/// <summary>
/// Counts the race time on scaled time, so a pause (timeScale 0) does not count.
/// </summary>
public class TotalTimeCounter : MonoBehaviour {
	private float totalTimePlayed = 0;

	void Update () {
		totalTimePlayed += Time.deltaTime;
	}

	public float GetTotalTimePlayed(){
		return totalTimePlayed;
	}

	// Whole minutes and seconds, "mm:ss"
	public string GetFormattedTotalTimePlayed(){
		return string.Format("{0:00}:{1:00}", (int)(totalTimePlayed / 60), (int)totalTimePlayed % 60);
	}

	// A disabled counter gets no Update, so the time stays as it is
	public void StopTimer(){
		enabled = false;
	}
}
