/*
 * Each test opens a menu scene and runs named commands: button handlers, "key Escape" presses or
 * "frames N" advances. It then checks which objects are active, plus the ad request list, the text
 * log, PlayerPrefs and GameConstants.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MainMenuOpensWithMusicAndAds () {
		Open ("MainMenu");
		Assert.True (On ("Music") && On ("RemoveAds"));
		// Array equality checks order, so the menu must ask for the top banner before loading the
		// interstitial, and nothing more.
		Assert.Equal (new[] { "initBanner banner Top", "loadAd interstitialOnSelection" }, MoPubAds.asked);
	}

	[Fact]
	public void RemovedAdsAskForNoAdAndHideTheButton () {
		PlayerPrefs.SetInt (MoPubAds._RemoveAdPrefs, 1);
		PlayerPrefs.SetString ("GameOver", "LevelComplete");
		foreach (string scene in new[] { "MainMenu", "LevelSelection", "Gameplay", "GameOver" }) {
			Open (scene);
			Run ("frames 1");
			Assert.True (Find ("RemoveAds") == null || !On ("RemoveAds"), scene);
		}
		Run ("OnRestart", "onClickRestart");
		// After four scenes and a restart with the remove-ads preference set, not one ad request
		// is recorded.
		Assert.Empty (MoPubAds.asked);
	}

	[Fact]
	public void PlayThroughToLevelOne () {
		Open ("MainMenu");
		Run ("OnPlay", "OnNext", "OnSelect");
		Assert.Equal (1, GameConstants.selectedCart);
		Run ("OnSelect");
		Assert.Equal ("Gameplay", Scene);
		Assert.Contains ("sound ButtonClick", log.ToString ());
		Assert.Contains ("Loading on", log.ToString ());
		Assert.Equal ("Level 1", Find ("LevelNumber").GetComponent<UnityEngine.UI.Text> ().text);
		// A selectedCart of 1 goes with the Cart2 object being active in gameplay.
		Assert.True (On ("Cart2"));
	}

	[Fact]
	public void BackButtonsStepToThePreviousScreen () {
		Open ("LevelSelection");
		Run ("OnBack");
		Assert.Equal ("CarSelection", Scene);
		Run ("OnBack");
		Assert.Equal ("MainMenu", Scene);
	}

	[Fact]
	public void MoreAppsOpensTheStorePage () {
		Open ("MainMenu");
		Run ("OnMoreApps");
		Assert.Contains ("sound ButtonClick\nopen https://store.example.com/developer", log.ToString ());
	}

	[Fact]
	public void BackKeyAsksBeforeQuitting () {
		Open ("MainMenu");
		Run ("key Escape", "key Escape");
		Assert.True (On ("ExitDialog"));
		Assert.Equal (0f, Time.timeScale);
		// Two Escape presses are needed to open the dialog, which pauses time and shows exactly
		// one interstitial.
		Assert.Single (MoPubAds.asked, "showAd interstitialOnSelection");
		Run ("OnNo");
		Assert.False (On ("ExitDialog"));
		Assert.Equal (1f, Time.timeScale);
		// Once OnNo has resumed time, a single Escape reopens the dialog.
		Run ("key Escape", "OnYes");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void SoundChoiceHoldsOnLaterScreens () {
		Open ("MainMenu");
		Run ("soundMenu");
		Assert.True (On ("SoundDialog"));
		Run ("soundOff");
		Assert.False (On ("SoundDialog"));
		Run ("OnPlay", "OnNext");
		Assert.Equal (0, GameConstants.sound);
		Assert.False (On ("Music"));
		// With sound at 0, the next screens keep Music inactive and log no click sound.
		Assert.DoesNotContain ("sound ButtonClick", log.ToString ());
		Run ("OnBack", "soundMenu", "soundOn");
		Assert.True (On ("Music") && !On ("SoundDialog"));
		Assert.Equal (1, GameConstants.sound);
	}

	[Fact]
	public void ModelsTurnAndSwitchWithinTheTwo () {
		Open ("CarSelection");
		Run ("frames 10");
		Assert.True (On ("Model1") && !On ("Model2"));
		// A nonzero rotation after ten frames shows the model is turning.
		Assert.NotEqual (0f, Find ("Model1").transform.localRotation.y);
		// OnPrev on the first model and a second OnNext on the last both stay put, so selection
		// never wraps past the two models, and CarID follows the shown one.
		Run ("OnPrev");
		Assert.True (On ("Model1"));
		Run ("OnNext", "OnNext");
		Assert.True (On ("Model2") && !On ("Model1"));
		Assert.Equal (2, PlayerPrefs.GetInt ("CarID"));
		Run ("OnPrev");
		Assert.True (On ("Model1") && !On ("Model2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("CarID"));
	}

	[Fact]
	public void LevelSelectionUnlocksUpToTheHighestCappedAtTen () {
		Open ("LevelSelection");
		Assert.True (!On ("Lock1") && On ("Lock2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelID"));
		// The "_2" suffix marks the selected level and "_1" an unlocked one that is not selected.
		Assert.Equal ("2D/LevelSelection/1_2", Sprite ("1"));
		Assert.Contains ("showAd interstitialOnSelection", MoPubAds.asked);
		// An unlocked value of 11 still gives LevelID 10 and an open Lock10, so the count is
		// capped at ten.
		PlayerPrefs.SetInt ("UnlockedLevel", 11);
		Open ("LevelSelection");
		Assert.False (On ("Lock10"));
		Assert.Equal (10, PlayerPrefs.GetInt ("LevelID"));
	}

	[Fact]
	public void SelectLevelTakesUnlockedLevelsAndNoticesLockedOnes () {
		PlayerPrefs.SetInt ("UnlockedLevel", 3);
		Open ("LevelSelection");
		Run ("SelectLevel 2");
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelID"));
		Assert.Equal ("2D/LevelSelection/2_2", Sprite ("2"));
		Assert.Equal ("2D/LevelSelection/3_1", Sprite ("3"));
		// Level 5 lies past the three unlocked levels, so LevelID stays 2 and the Locked notice
		// shows until OnOK.
		Run ("SelectLevel 5");
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelID"));
		Assert.True (On ("Locked"));
		Run ("OnOK");
		Assert.False (On ("Locked"));
		Run ("OnSelect");
		Assert.Equal (2, GameConstants.levelNumber);
	}
}
