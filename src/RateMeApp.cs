/*
 * Shows a rating prompt only once the app has run for at least 120 seconds and no rating has been
 * recorded; the rate button opens the store page and saves a flag that hides the prompt
 * afterwards.
 */
using UnityEngine;

public class RateMeApp : MonoBehaviour
{
	public const string KEY_RATED = "clickRated";
    const float MIN_TIME_OPEN = 120f;

	private string rateText = "If you enjoy Super Brandom, give me five stars please!";

	// Use this for initialization
	void Start ()
	{
	    // The saved "Rated" value has length 5, so it passes the length check and hides the
	    // prompt, while the empty default (length 0) keeps it shown.
	    if (Time.realtimeSinceStartup < MIN_TIME_OPEN || PlayerPrefs.GetString(KEY_RATED, string.Empty).Length > 2)
	    {
	        gameObject.SetActive(false);
	        return;
	    }
	}

    public void OnRateClicked()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
		PlayerPrefs.SetString(KEY_RATED, "Rated");
		gameObject.SetActive(false);
    }

    public void OnRemindMeClicked()
    {
         // Nothing is saved here, so the prompt can appear again the next time Start runs.
         gameObject.SetActive(false);
    }
}
