/*
 * Drives the level grid, whose buttons are named 1 to 10 and carry a lock overlay as child 0.
 * Start hides the overlay on every level up to UnlockedLevel, capped at 10, and preselects the
 * highest. Clicking an unlocked button stores its number as LevelID and highlights its sprite,
 * while a locked one opens the notice. Select copies LevelID into GameConstants.levelNumber and
 * loads the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour 
{
	public AudioSource buttonClick;
	public GameObject loading;
	public GameObject music;
	public GameObject locked;

	void Awake()
	{
	}

	void Start () 
	{
		if (GameConstants.sound == 1) {
			music.SetActive (true);
		} else if (GameConstants.sound == 0) {
			music.SetActive (false);
		}
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0) {
			MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
		}
		SetDefaultLevel ();
	} 
	
	void SetDefaultLevel()
	{
		// A missing key reads 0, which is raised to 1 so that level 1 is open.
		if (PlayerPrefs.GetInt ("UnlockedLevel") == 0) {
			PlayerPrefs.SetInt ("UnlockedLevel", 1);
		}
		int unlockedLevel = Mathf.Min (PlayerPrefs.GetInt ("UnlockedLevel"), 10);
		for (int i = 1; i <= unlockedLevel; i++) {
			GameObject.Find(i.ToString()).transform.GetChild(0).gameObject.SetActive(false);
		}
		PlayerPrefs.SetInt ("LevelID", unlockedLevel);
		GameObject.Find(unlockedLevel.ToString()).GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/" + unlockedLevel.ToString() + "_2");
	}
	
	public void SelectLevel(Button button)
	{
		// Locked buttons, whose overlay is still active, open the locked notice instead.
		if (!GameObject.Find(button.name).transform.GetChild(0).gameObject.activeSelf)
		{
			// The button name must parse as an integer, or int.Parse throws.
			PlayerPrefs.SetInt ("LevelID", int.Parse(button.name));
			GameObject.Find(button.name).GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/" + button.name + "_2");
			// Every other level button reverts to its _1 sprite, leaving only the chosen one with
			// _2.
			for (int i = 1; i <= 10; i++) {
				if(i != int.Parse(button.name))
					GameObject.Find(i.ToString()).GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/" + i + "_1");
			}
		}
		else
		{
			locked.SetActive (true);
		}
	}
	
	public void OnBack()
	{
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
		
		Application.LoadLevel(Application.loadedLevel-1);
	}
	
	public void OnSelect()
	{
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}

		loading.SetActive (true);
		StartCoroutine(Wait(6.0f));
		GameConstants.levelNumber = PlayerPrefs.GetInt ("LevelID");
		Application.LoadLevel(Application.loadedLevel+1);
	}

	IEnumerator Wait(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		loading.SetActive (false);
	}

	public void OnOK()
	{
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}

		locked.SetActive (false);
	}
}
