/*
 * Runs the gameplay scene's input and menus. Start turns off every child cart, activates the one
 * chosen by GameConstants.selectedCart, places it at the spawn point for the current level and
 * points both follow cameras at its child 10. Button handlers either write the static acceleration
 * and steer values or forward to that cart's AnimalController, also swapping child objects and the
 * camera target for reverse. Pause, resume, restart and menu buttons reset Time.timeScale, and
 * restart and menu may show an interstitial ad before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class CartManager : MonoBehaviour
{
	/// <summary>
	/// Static so other scripts can read it without a reference; race sets 1, brake sets -1, and
	/// releasing either sets 0.
	/// </summary>
	public static float vehicleAcceleration = 0; 
	private GameObject[] carts;
	public GameObject sfd;
	public GameObject sfd_old;
	public GameObject[] positionManager;
	public GameObject pauseDailog;
	public AudioSource buttonClick;
	public GameObject objDailog;
	public Text objectives;
	public GameObject numberAnimation;
	public Text levelNumbers;
	public AudioSource dogBark;
	public GameObject[] camView;
	public Quaternion rot;
	private int cam;
	/// <summary>
	/// Same pattern as vehicleAcceleration: right sets 1, left sets -1, and releasing either sets
	/// 0.
	/// </summary>
	public static float vehiclesteer;
	public GameObject music;

	 public void Awake()
	 {
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0) {
			MoPubAds.loadAd (MoPubAds._interstitialOnGpEndId);
		}
	}


	void Start ()
	{
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0) {
			MoPubAds.hideBanner ();
		}
		if (GameConstants.sound == 1) {
			music.SetActive (true);
		} else if (GameConstants.sound == 0) {
			music.SetActive (false);
		}

		// Static values survive scene loads, so they are zeroed here; otherwise a value left from
		// the previous scene would remain.
		vehicleAcceleration = 0;
		vehiclesteer = 0f;
		changeText ();

		// Replaces any array assigned in the inspector with three empty slots.
		camView = new GameObject[3];

		// Every child of this object is treated as a cart, so selectedCart must be below
		// childCount.
		carts = new GameObject[this.transform.childCount];
		for (int i = 0; i < carts.Length; i++)
		{
			carts [i] = transform.GetChild (i).gameObject;
            carts[i].SetActive (false);
		}
        carts [GameConstants.selectedCart].SetActive (true);
        // positionManager is indexed by levelNumber - 1, so level 1 uses element 0, and the array
        // needs at least as many entries as there are levels.
        carts[GameConstants.selectedCart].transform.localPosition = positionManager[GameConstants.levelNumber - 1].transform.localPosition;
        // Child 10 of a cart is the follow target for both cameras; the reverse handlers below
        // move and turn this same child.
        sfd.GetComponent<SmoothFollowOld>().target = carts[GameConstants.selectedCart].transform.GetChild(10).transform;
        sfd_old.GetComponent<SmoothFollowOld>().target = carts[GameConstants.selectedCart].transform.GetChild(10).transform;
	}
	
	void Update (){
	}


	public void raceButtonUp ()
	{
		vehicleAcceleration = 0;
	}

	public void raceButtonDown ()
	{
		vehicleAcceleration = 1f;
	}
	public void brakeButtonUp ()
	{
		vehicleAcceleration = 0f;
	}

	public void brakeButtonDown ()
	{
		vehicleAcceleration = -1f;
	}

	public void rightButtonDown ()
	{
		vehiclesteer = 1f;
	}

	public void rightButtonUp ()
	{
		vehiclesteer = 0f;
	}

	public void leftButtonDown ()
	{
		vehiclesteer = -1f;

	}

	public void leftButtonUp ()
	{
		vehiclesteer = 0f;
	}

	/// <summary>
	/// Forwards to the cart's AnimalController, which sets yaxis to 1 and plays the looping run
	/// clip.
	/// </summary>
	public void onPressForwardDown() {
        carts[GameConstants.selectedCart].SetActive(true);
        carts[GameConstants.selectedCart].GetComponent<AnimalController>().onPressForwardDown();
	}

	public void onPressForwardUp() {
		// Hides the two child objects that backward-down turns on.
		carts[GameConstants.selectedCart].transform.GetChild (2).gameObject.SetActive (false);
		carts[GameConstants.selectedCart].transform.GetChild (1).gameObject.SetActive (false);

        carts[GameConstants.selectedCart].GetComponent<AnimalController>().onPressForwardUp();
	}
		
	public void onPressBackwardDown() {
        // Only cart 0 gets its camera target moved; the z offset of 1 set here goes back to -6.56
        // on release.
        if (GameConstants.selectedCart == 0)
			{
            carts[GameConstants.selectedCart].transform.GetChild (10).transform.localPosition = new Vector3 (-0.25f, 2.69f, 1f);
			}
        // Turns the follow target around while reversing; backward-up sets it back to the identity
        // rotation (0, 0, 0, 1).
        carts[GameConstants.selectedCart].transform.GetChild (10).transform.localRotation = new Quaternion (0f, 180f, 0f, 0f);
        carts[GameConstants.selectedCart].transform.GetChild (2).gameObject.SetActive (true);
        carts[GameConstants.selectedCart].transform.GetChild (1).gameObject.SetActive (true);

        carts[GameConstants.selectedCart].GetComponent<AnimalController>().onPressBackwardDown();
	}

	public void onPressBackwardUp() {
        if (GameConstants.selectedCart == 0)
			{
            carts[GameConstants.selectedCart].transform.GetChild (10).transform.localPosition = new Vector3 (-0.25f, 2.69f, -6.56f);
			}
        carts[GameConstants.selectedCart].transform.GetChild (10).transform.localRotation = new Quaternion (0f, 0f, 0f, 1f);
        carts[GameConstants.selectedCart].transform.GetChild (2).gameObject.SetActive (false);
        carts[GameConstants.selectedCart].transform.GetChild (1).gameObject.SetActive (false);

        carts[GameConstants.selectedCart].GetComponent<AnimalController>().onPressBackwardUp();
	}

	public void onPressLeftDown() {
        carts[GameConstants.selectedCart].GetComponent<AnimalController>().onPressLeftDown();
	}

	public void onPressLeftUp() {
        carts[GameConstants.selectedCart].GetComponent<AnimalController>().onPressLeftUp();
	}

	public void onPressRightDown() {
        carts[GameConstants.selectedCart].GetComponent<AnimalController>().onPressRightDown();
	}


	public void onPressRightUp() {
        carts[GameConstants.selectedCart].GetComponent<AnimalController>().onPressRightUp();
	}

	public void onClickCam() {
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
		// Each press while cam is below 3 activates the next of the first three children under
		// child 0 and counts up; the press at 3 deactivates children 2, 1 and 0 and resets cam to
		// 0. Example: presses at cam 0, 1 and 2 turn on views 0, 1 and 2, and the next press turns
		// all three off.
		if (cam < 3) {
			carts [GameConstants.selectedCart].transform.GetChild (0).transform.GetChild (cam).gameObject.SetActive (true);
			cam++;
		} else {
			cam = cam - 1;
			while (cam >= 0) {
				carts [GameConstants.selectedCart].transform.GetChild (0).transform.GetChild (cam).gameObject.SetActive (false);
				cam--;
			}
			cam = 0;
		}
	}

	public void onClickPause() {
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
	
		// Stopping time freezes the game while the pause dialog is open; the resume, restart and
		// main menu handlers set it back to 1.
		Time.timeScale = 0f;
		pauseDailog.SetActive (true);
	}

	public void onClickResume() {
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
		Time.timeScale = 1f;
		pauseDailog.SetActive (false);
	}

	public void onClickRestart() {
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}

		// Restored before loading so the new scene does not start frozen.
		Time.timeScale = 1f;
		// The ad is shown only while the remove-ads preference reads 0.
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0) {
			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
		}
		Application.LoadLevel("Gameplay");
	}

	public void onClickMainMenu() {
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}

		Time.timeScale = 1f;
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0) {
			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
		}
		Application.LoadLevel("MainMenu");
	}

	public void onClickObjDailog() {
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}

		numberAnimation.SetActive (false);
		objDailog.SetActive (false);
	}

	public void onBark() {
		if (GameConstants.sound == 1) {
			dogBark.Play ();
		}
	}

	/// <summary>
	/// Sets the level banner and objective text for levels 1 to 10; any other level number leaves
	/// the number animation and both texts untouched.
	/// </summary>
	void changeText() {// to change the Gameplay Objectives UI
		if (GameConstants.levelNumber == 1) {
			numberAnimation.SetActive (true);
			objectives.text = "Deliver the box.";
			levelNumbers.text = "Level 1";
		} else if (GameConstants.levelNumber == 2) {
			numberAnimation.SetActive (true);
			objectives.text = "Pick a box then drop it.";
			levelNumbers.text = "Level 2";
		} else if (GameConstants.levelNumber == 3) {
			numberAnimation.SetActive (true);
			objectives.text = "Drop the boxes to their destinations.";
			levelNumbers.text = "Level 3";
		} else if (GameConstants.levelNumber == 4) {
			numberAnimation.SetActive (true);
			objectives.text = "Pick a gift and drop it.";
			levelNumbers.text = "Level 4";
		} else if (GameConstants.levelNumber == 5) {
			numberAnimation.SetActive (true);
			objectives.text = "Pick gifts from different destinations and drop them.";
			levelNumbers.text = "Level 5";
		} else if (GameConstants.levelNumber == 6) {
			numberAnimation.SetActive (true);
			objectives.text = "Pick a tree then a gift and drop them.";
			levelNumbers.text = "Level 6";
		} else if (GameConstants.levelNumber == 7) {
			numberAnimation.SetActive (true);
			objectives.text = "Pick a red box then a gingerman and drop them.";
			levelNumbers.text = "Level 7";
		} else if (GameConstants.levelNumber == 8) {
			numberAnimation.SetActive (true);
			objectives.text = "Pick a tree then a wreath then a tree and drop them.";
			levelNumbers.text = "Level 8";
		} else if (GameConstants.levelNumber == 9) {
			numberAnimation.SetActive (true);
			objectives.text = "Pick three gifts and drop them to a destination.";
			levelNumbers.text = "Level 9";
		} else if (GameConstants.levelNumber == 10) {
			numberAnimation.SetActive (true);
			objectives.text = "Pick four gifts and drop them to a destination.";
			levelNumbers.text = "Level 10";
		}
	}
}
