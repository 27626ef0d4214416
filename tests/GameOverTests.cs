/*
 * Checks the GameOver screen by seeding the PlayerPrefs it reads and opening the scene through
 * Host, so its Awake and Start have run before each assertion. Every OpenWith rebuilds the scene
 * from nothing, while PlayerPrefs and MoPubAds.asked carry over between calls within one test. The
 * GameTest constructor clears them between tests.
 */
using UnityEngine;
using Xunit;

public class GameOverTests : GameTest
{
	/// <summary>
	/// CallRU is written each time, so a counter left by an earlier OpenWith never carries into the
	/// next one.
	/// </summary>
	static void OpenWith (string result, int levelId, int unlockedLevel, int callRU = 0) {
		PlayerPrefs.SetString ("GameOver", result);
		PlayerPrefs.SetInt ("LevelID", levelId);
		PlayerPrefs.SetInt ("UnlockedLevel", unlockedLevel);
		PlayerPrefs.SetInt ("CallRU", callRU);
		Open ("GameOver");
	}

	[Fact]
	public void LevelCompleteUnlocksTheNextLevelAndOffersNext () {
		OpenWith ("LevelComplete", 2, 2);
		// asked starts empty in each test, so this is exactly what opening the screen requested,
		// in order.
		Assert.Equal (new[] { "loadAd interstitialOnGpEnd", "showBanner", "showAd interstitialOnGpEnd" }, MoPubAds.asked);
		Assert.True (On ("RemoveAds") && On ("NextButton") && On ("Restart_1") && !On ("Restart_2"));
		Assert.Equal ("2D/GameOver/LevelComplete", Sprite ("Tag"));
		Assert.Equal (3, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.False (On ("RateUsDialog"));
	}

	[Fact]
	public void OnlyTheHighestLevelUnlocksAndTheLastOffersOnlyRestart () {
		// Level 1 with 3 unlocked leaves the value at 3: only completing the highest unlocked
		// level raises it.
		OpenWith ("LevelComplete", 1, 3);
		Assert.Equal (3, PlayerPrefs.GetInt ("UnlockedLevel"));
		OpenWith ("LevelComplete", 10, 10);
		Assert.True (!On ("Restart_1") && !On ("Next") && !On ("NextButton") && On ("Restart_2"));
	}

	[Fact]
	public void EveryThirdCompletionAsksForAReviewUnlessGiven () {
		OpenWith ("LevelComplete", 1, 3, 1);
		Assert.False (On ("RateUsDialog"));
		// A counter of 2 makes this the third completion, so the dialog shows and the counter goes
		// back to 0.
		OpenWith ("LevelComplete", 1, 3, 2);
		Assert.True (On ("RateUsDialog"));
		Assert.Equal (0, PlayerPrefs.GetInt ("CallRU"));
		PlayerPrefs.SetInt ("RateUs", 1);
		OpenWith ("LevelComplete", 1, 3, 2);
		Assert.False (On ("RateUsDialog"));
	}

	[Fact]
	public void TimesUpOffersOnlyRestartAndOtherResultsKeepTheLayout () {
		OpenWith ("Time'sUp", 2, 2);
		Assert.Equal ("2D/GameOver/Time'sUp", Sprite ("Tag"));
		Assert.True (!On ("Restart_1") && !On ("NextButton") && On ("Restart_2"));
		Assert.Equal (2, PlayerPrefs.GetInt ("UnlockedLevel"));
		// An unknown result loads no sprite, so the objects keep Host's layout: Restart_1 and Next
		// on, NextButton and Restart_2 off.
		OpenWith ("GameOver", 2, 2);
		Assert.Null (Sprite ("Tag"));
		Assert.True (On ("Restart_1") && On ("Next") && !On ("NextButton") && !On ("Restart_2"));
	}

	[Fact]
	public void HomeRestartAndNextLeaveTheScreen () {
		OpenWith ("LevelComplete", 2, 2);
		Run ("OnHome");
		Assert.Equal ("MainMenu", Scene);
		OpenWith ("LevelComplete", 2, 2);
		Run ("OnRestart");
		Assert.Equal ("Gameplay", Scene);
		OpenWith ("LevelComplete", 2, 2);
		Run ("OnNext");
		Assert.Equal ((3, 3, "Gameplay"), (PlayerPrefs.GetInt ("LevelID"), GameConstants.levelNumber, Scene));
	}

	[Fact]
	public void RateUsDialogButtons () {
		OpenWith ("LevelComplete", 1, 3, 2);
		Run ("OnFeedback");
		Assert.False (On ("RateUsDialog"));
		Assert.Contains ("open mailto:", log.ToString ());
		OpenWith ("LevelComplete", 1, 3, 2);
		Run ("OnReview");
		Assert.False (On ("RateUsDialog"));
		Assert.Equal (1, PlayerPrefs.GetInt ("RateUs"));
		Assert.Contains ("open https://store.example.com/app", log.ToString ());
		OpenWith ("LevelComplete", 1, 3, 2);
		Run ("OnCross");
		Assert.False (On ("RateUsDialog"));
	}
}
