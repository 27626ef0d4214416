/*
 * Handles the first menu: it starts banner and interstitial loading unless ads were removed,
 * toggles music by the shared sound flag, and on Escape opens the exit dialog with time stopped.
 * The sound buttons write GameConstants.sound, which the other scenes read in Start to switch
 * their own music.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	public GameObject exitDialog;
	public GameObject soundDialog;
	public AudioSource buttonClick;
	public GameObject music;
	public GameObject removeads;

	void Awake()
	{
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0) {
			MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.Top);
			MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
		}
	}

	void Start () 
	{
		if (GameConstants.sound == 1) {
			music.SetActive (true);
		} else if (GameConstants.sound == 0) {
			music.SetActive (false);
		}
	}

	void Update () 
	{
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 1) {
			if (removeads.activeSelf){	
				removeads.SetActive (false);
			}
		}
		// The activeSelf check keeps repeated Escape presses from reopening the dialog or showing
		// another ad while it is open.
		if(Input.GetKeyUp(KeyCode.Escape) && !exitDialog.activeSelf)
				{
						exitDialog.SetActive(true);
						// OnNo sets timeScale back to 1 when the dialog closes.
						Time.timeScale = 0;
						if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0) {
							MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
						}
				}
	}

	public void OnPlay()
	{
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
		
		Application.LoadLevel(Application.loadedLevel+1);
	}
	
	public void OnMoreApps()
	{
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
		
		AGameUtils.moreAppsLink();
	}
	
	public void OnYes()
	{
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
		
		Application.Quit();
	}
	
	public void OnNo()
	{
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
		
		exitDialog.SetActive(false);
		Time.timeScale = 1;
	}

	public void soundMenu()
	{
		soundDialog.SetActive (true);
	}

	public void soundOn()
	{
		music.SetActive (true);
		GameConstants.sound = 1;
		soundDialog.SetActive (false);
	}

	public void soundOff()
	{
		music.SetActive (false);
		GameConstants.sound = 0;
		soundDialog.SetActive (false);
	}
}
