/*
 * Sets up the end screen from the GameOver preference string. On LevelComplete it unlocks the next
 * level, shows the next button below level 10 and counts completions toward a rate prompt; on
 * Time'sUp it swaps in the single restart button. Restart and next load the scene one index before
 * this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
	public GameObject restart2;
	public GameObject rateUsDialog;
	public AudioSource buttonClick;
	public GameObject nextButton;
	public GameObject music;
	public GameObject removeads;

	void Awake()
	{
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0) {
			MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
		}
	}
	// Use this for initialization
	void Start ()
	{
		if (GameConstants.sound == 1) {
			music.SetActive (true);
		} else if (GameConstants.sound == 0) {
			music.SetActive (false);
		}
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0) {
			MoPubAds.showBanner();
			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		}
		GameStatus ();
	}

	public void Update(){
		// Checked each frame so the button hides as soon as the preference turns 1 while this
		// screen is open.
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 1) {
			if (removeads.activeSelf){	
				removeads.SetActive (false);
			}
		}
	}

	
	void GameStatus()
	{
		Debug.Log (PlayerPrefs.GetString ("GameOver"));
		if (PlayerPrefs.GetString ("GameOver").Contains ("LevelComplete"))
		{
			if (PlayerPrefs.GetInt ("LevelID") < 10)
			{
				nextButton.SetActive (true);
			}
			// Only finishing the highest unlocked level raises the unlock; replaying LevelID 3
			// with UnlockedLevel 5 leaves it at 5.
			if (PlayerPrefs.GetInt ("LevelID") == PlayerPrefs.GetInt ("UnlockedLevel"))
			{
				PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1); // to unlock the next level
			}
			GameObject.Find ("Tag").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/GameOver/LevelComplete");
			// Level 10 is the last, so the next buttons are hidden and the alternate restart is
			// shown.
			if (PlayerPrefs.GetInt ("LevelID") == 10)
			{
				GameObject.Find ("Restart_1").SetActive (false);
				GameObject.Find ("Next").SetActive (false);
				nextButton.SetActive (false);
				restart2.SetActive (true);
			}
			//RateUs Fields
			if (PlayerPrefs.GetInt ("CallRU") == 0)
			{
				PlayerPrefs.SetInt ("CallRU", 1);
			}
			else
			{
				PlayerPrefs.SetInt ("CallRU", PlayerPrefs.GetInt ("CallRU") + 1);
			}

			// The third counted completion opens the prompt. CallRateUs resets the count only
			// while RateUs is 0, so after a review the count rises past 3 and never triggers
			// again.
			if (PlayerPrefs.GetInt ("CallRU") == 3)
			{
				CallRateUs ();
			}
			//RateUs Ends
		}
		else if (PlayerPrefs.GetString ("GameOver").Contains ("Time'sUp"))
		{
			GameObject.Find ("Tag").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/GameOver/Time'sUp");
			GameObject.Find ("Restart_1").SetActive (false);
			GameObject.Find ("Next").SetActive (false);
			nextButton.SetActive (false);
			restart2.SetActive (true);
		}
	}
	
	public void OnHome()
	{
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
		
		Application.LoadLevel (0);
	}
	
	public void OnRestart()
	{
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
		Application.LoadLevel (Application.loadedLevel - 1);
	}
	
	public void OnNext()
	{
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
		
		// Advances the stored level and copies it into GameConstants, which CartManager reads in
		// Start, before loading the previous scene.
		PlayerPrefs.SetInt ("LevelID", PlayerPrefs.GetInt ("LevelID") + 1);
		GameConstants.levelNumber = PlayerPrefs.GetInt ("LevelID");
		Application.LoadLevel (Application.loadedLevel - 1);
	}
	
	public void OnFeedback()
	{
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
		
		AGameUtils.SendFeedbackMail ();
		rateUsDialog.SetActive (false);
	}
	
	public void OnReview()
	{
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
		
		// RateUs set to 1 stops CallRateUs from opening the dialog again.
		PlayerPrefs.SetInt ("RateUs", 1);
		rateUsDialog.SetActive (false);
		AGameUtils.rateUsLink ();
	}
	
	public void OnCross()
	{
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
		
		rateUsDialog.SetActive (false);
		
	}
	
	void CallRateUs()
	{
		if (PlayerPrefs.GetInt ("RateUs") == 0)
		{
			rateUsDialog.SetActive (true);
			PlayerPrefs.SetInt ("CallRU", 0);
		}
	}
}
