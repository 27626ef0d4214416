/*
 * Drives the Gameplay scene through Host commands, one frame after each, and checks moving,
 * turning, camera views, pause, objectives and the collision that ends a run. Static settings such
 * as GameConstants.levelNumber, selectedCart and CartManager.vehicleAcceleration are set before
 * Open, because loading the scene reads them. Positions follow Host's layout: level N starts at x
 * = 20·(N-1), with its Pick and Drop 6 and 12 units ahead in z.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
	/// <summary>
	/// Always Cart1, whether on or off, so tests that select another cart must not use it.
	/// </summary>
	static Transform Cart => Find ("Cart1").transform;

	/// <summary>
	/// The x part of the world forward direction: 0 faces +z, below 0 means turned left and above 0
	/// means turned right.
	/// </summary>
	static float Heading (string name) => Find (name).transform.TransformDirection (Vector3.forward).x;

	/// <summary>
	/// Puts the cart on the object and runs one frame, so TargetObjectives sees a distance of 0,
	/// within its reach of 2.
	/// </summary>
	static void MoveCartTo (string name) {
		Cart.position = Find (name).transform.position;
		Run ("frames 1");
	}

	[Fact]
	public void LevelStartsWithTheSelectedCartAtItsPlace () {
		GameConstants.selectedCart = 1;
		GameConstants.levelNumber = 3;
		CartManager.vehicleAcceleration = 1f;
		Open ("Gameplay");
		Assert.True (On ("Cart2") && !On ("Cart1"));
		// Level 3 starts at positionManager[2], which Host places at x = 20·2 = 40.
		Assert.Equal (40f, Find ("Cart2").transform.position.x);
		// Child 10 is CameraTarget, after Views, the two Reverse objects, Dog and Part4 to Part9.
		Transform target = Find ("Cart2").transform.GetChild (10);
		Assert.Same (target, Find ("Camera").GetComponent<SmoothFollowOld> ().target);
		Assert.Same (target, Find ("CameraOld").GetComponent<SmoothFollowOld> ().target);
		Assert.Equal ("Level 3", Find ("LevelNumber").GetComponent<Text> ().text);
		Assert.Equal ("Drop the boxes to their destinations.", Find ("Objective").GetComponent<Text> ().text);
		Assert.Equal (new[] { "loadAd interstitialOnGpEnd", "hideBanner" }, MoPubAds.asked);
		Assert.Equal (0f, CartManager.vehicleAcceleration);
	}

	[Fact]
	public void LevelsOutsideOneToTenLeaveTheTexts () {
		GameConstants.levelNumber = 11;
		Open ("Gameplay");
		Assert.Equal ("", Find ("LevelNumber").GetComponent<Text> ().text);
		Assert.False (On ("NumberAnimation"));
	}

	[Fact]
	public void ForwardAndBackwardRunTheAnimal () {
		Open ("Gameplay");
		// The press and 49 frames make one second: the animal runs movementSpeed units in it.
		Run ("onPressForwardDown", "frames 49");
		Assert.Equal (Find ("Cart1").GetComponent<AnimalController> ().movementSpeed, Cart.position.z, 3);
		Assert.Equal ("Run", Clip ("Cart1"));
		Assert.Equal (WrapMode.Loop, Find ("Cart1").GetComponent<Animation> ().wrapMode);
		Assert.Equal ("Run", Clip ("Dog"));
		// Only log lines printed after this point are searched below.
		int released = log.ToString ().Length;
		Run ("onPressForwardUp");
		float z = Cart.position.z;
		Run ("frames 5");
		Assert.Equal (z, Cart.position.z);
		Assert.Equal ("Idled", Clip ("Cart1"));
		Assert.Equal ("Idled", Clip ("Dog"));
		// The idle clip starts once and plays on; it is not restarted each frame.
		Assert.Single (Regex.Matches (log.ToString ().Substring (released), "Dog plays Idled"));
		Run ("onPressBackwardDown", "frames 5");
		Assert.True (Cart.position.z < z);
		Assert.True (On ("Reverse1") && On ("Reverse2"));
		// Reversing turns CameraTarget half round: a yaw of 180 gives localRotation.y =
		// sin(180·π/360) = 1.
		Assert.Equal (1f, Find ("CameraTarget").transform.localPosition.z);
		Assert.Equal (1f, Find ("CameraTarget").transform.localRotation.y, 3);
		Run ("onPressBackwardUp");
		Assert.False (On ("Reverse1") || On ("Reverse2"));
		Assert.Equal (-6.56f, Find ("CameraTarget").transform.localPosition.z);
		Assert.Equal (0f, Find ("CameraTarget").transform.localRotation.y, 3);
		Assert.Equal ("Idled", Clip ("Cart1"));
	}

	[Fact]
	public void ButtonsAndAxisTurnTheAnimal () {
		Open ("Gameplay");
		Run ("onPressLeftDown", "frames 9");
		float heading = Heading ("Cart1");
		// At Host's rotationSpeed of 90 degrees a second, the press frame and nine more (0.2 s)
		// allow up to 18 degrees, which is an x near -0.31.
		Assert.True (heading < -0.2f);
		Run ("onPressLeftUp", "frames 5");
		Assert.Equal (heading, Heading ("Cart1"), 3);
		// key Right only holds the axis at 1, because Host sets keyUp only when the axis is 0.
		Run ("key Right", "frames 20");
		Assert.True (Heading ("Cart1") > 0.2f);
	}

	[Fact]
	public void DriveButtonsSetAccelerationAndSteer () {
		Open ("Gameplay");
		Run ("raceButtonDown", "rightButtonDown");
		Assert.Equal ((1f, 1f), (CartManager.vehicleAcceleration, CartManager.vehiclesteer));
		Run ("brakeButtonDown", "leftButtonDown");
		Assert.Equal ((-1f, -1f), (CartManager.vehicleAcceleration, CartManager.vehiclesteer));
		Run ("brakeButtonUp", "leftButtonUp");
		Assert.Equal ((0f, 0f), (CartManager.vehicleAcceleration, CartManager.vehiclesteer));
		// Each down followed by its up leaves both values back at 0.
		Run ("raceButtonDown", "raceButtonUp", "rightButtonDown", "rightButtonUp");
		Assert.Equal ((0f, 0f), (CartManager.vehicleAcceleration, CartManager.vehiclesteer));
	}

	[Fact]
	public void CameraButtonCyclesTheViews () {
		Open ("Gameplay");
		Run ("onClickCam", "onClickCam");
		Assert.True (On ("View1") && On ("View2") && !On ("View3"));
		Run ("onClickCam");
		Assert.True (On ("View3"));
		Run ("onClickCam");
		Assert.False (On ("View1") || On ("View2") || On ("View3"));
		Run ("onClickCam");
		Assert.True (On ("View1"));
	}

	[Fact]
	public void PauseStopsTimeUntilResumeRestartOrMainMenu () {
		Open ("Gameplay");
		// While paused, timeScale is expected to be 0, so deltaTime is 0.02 × 0 and ten frames of
		// held forward move nothing.
		Run ("onClickPause", "onPressForwardDown", "frames 10");
		Assert.Equal (0f, Cart.position.z);
		Assert.True (On ("PauseDialog"));
		Run ("onClickResume", "frames 10");
		Assert.False (On ("PauseDialog"));
		Assert.True (Cart.position.z > 0f);
		Run ("onClickPause", "onClickRestart");
		// Restart reloads Gameplay, so the cart is back at z = 0.
		Assert.Equal ((1f, "Gameplay", 0f), (Time.timeScale, Scene, Cart.position.z));
		Assert.Contains ("showAd interstitialOnGpEnd", MoPubAds.asked);
		Run ("onClickPause", "onClickMainMenu");
		Assert.Equal ((1f, "MainMenu"), (Time.timeScale, Scene));
	}

	[Fact]
	public void ObjectiveDialogClosesAndTheDogBarks () {
		Open ("Gameplay");
		Assert.True (On ("ObjectiveDialog") && On ("NumberAnimation"));
		Run ("onClickObjDailog", "onBark");
		Assert.False (On ("ObjectiveDialog") || On ("NumberAnimation"));
		Assert.Contains ("sound DogBark", log.ToString ());
	}

	[Fact]
	public void CamerasStayBehindTheTargetAndFaceIt () {
		Open ("Gameplay");
		// The followers take their place only in LateUpdate, so one frame runs first.
		Run ("frames 1");
		Transform target = Find ("CameraTarget").transform;
		foreach (string camera in new[] { "Camera", "CameraOld" }) {
			// A distance of 10 behind a target facing +z puts each camera 10 units back, clear of
			// the 5 checked.
			Assert.True (Find (camera).transform.position.z < target.position.z - 5f);
			Assert.Equal (1f, Find (camera).transform.TransformDirection (Vector3.forward).z, 3);
		}
		Run ("onPressBackwardDown");
		foreach (string camera in new[] { "Camera", "CameraOld" }) {
			Assert.True (Find (camera).transform.position.z > target.position.z + 5f);
			Assert.Equal (-1f, Find (camera).transform.TransformDirection (Vector3.forward).z, 3);
		}
	}

	[Fact]
	public void ObjectivesInOrderCompleteTheLevelAndTheArrowFollowsThem () {
		Open ("Gameplay");
		MoveCartTo ("Pick");
		Assert.False (On ("Pick"));
		Assert.Equal ("Gameplay", Scene);
		Assert.True (Heading ("Arrow") > 0.4f);
		MoveCartTo ("Drop");
		// This shows only in the log, because loading GameOver after that frame has cleared the
		// scene's objects.
		Assert.Contains ("Arrow off", log.ToString ());
		Assert.Equal ("GameOver", Scene);
		Assert.Equal ("LevelComplete", PlayerPrefs.GetString ("GameOver"));
	}

	[Fact]
	public void ObjectivesOutOfOrderDoNotCountAndTimeRunsOut () {
		Open ("Gameplay");
		MoveCartTo ("Drop");
		Assert.True (On ("Drop"));
		// 60 seconds at 0.02 s a frame run out after about 3000 frames.
		Run ("frames 3000");
		Assert.Equal ("GameOver", Scene);
		Assert.Equal ("Time'sUp", PlayerPrefs.GetString ("GameOver"));
	}

	[Fact]
	public void HittingTheGroundEndsTheRun () {
		Open ("Gameplay");
		// hit sends OnCollisionEnter to each script on the active Player cart, and hitting Pick
		// does not end the run.
		Run ("hit Pick");
		Assert.Equal ("Gameplay", Scene);
		Run ("hit Ground");
		Assert.Equal ("GameOver", Scene);
		Assert.Equal ("GameOver", PlayerPrefs.GetString ("GameOver"));
	}
}
