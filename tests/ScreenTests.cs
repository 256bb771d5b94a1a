/*
 * Drives the menu screens, LevelSelection, Loading, LevelComplete, LevelFail and GameWin, by
 * loading each with preset preferences, clicking named objects and checking preferences, the next
 * scene and the lines the host writes to the console. Ads, Play Games and Facebook calls are
 * matched as text in Play.Said, and "== scene X" lines mark scene loads. "wait 0.4" after a click
 * gives the scene change time to happen, and buttons on the result screens are clicked only after
 * "wait 2", once they have slid into place (NextButton at x 0.455, Home at y 0.29).
 */
using UnityEngine;
using Xunit;

public class ScreenTests {

	[Fact]
	public void LevelSelectionOpensOnTheHighestUnlockedLevelAndStartsItThroughLoading() {
		Play.Start("LevelSelection", ("LevelsUnlocked", 3));
		// The picker opens on the highest unlocked level, 3, so this click saves Level 3 and names
		// "Level3"; the scene is still LevelSelection at 0.2 s and has gone through Loading into
		// Level3 by 0.4 s.
		Play.Do("click HiddenSelector");
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Level3", GameHandler.Instance.loadLevelName);
		Play.Do("wait 0.2");
		Assert.Equal("LevelSelection", Play.Scene);
		Play.Do("wait 0.2");
		Assert.Contains("== scene Loading", Play.Said);
		Assert.Equal("Level3", Play.Scene);
	}

	[Fact]
	public void PickerStaysWithinOneToFifteenAndALockedLevelDoesNotStart() {
		Play.Start("LevelSelection", ("LevelsUnlocked", 1));
		// Prev at level 1 turns the Prev button off; the unlocked level shows no lock and Continue
		// at alpha 0.5.
		Play.Do("click PrevButton");
		Assert.False(Play.Get<GUITexture>("PrevButton").enabled);
		Assert.False(Play.Get<GUITexture>("LevelLock").enabled);
		Assert.Equal(0.5f, Play.Get<GUITexture>("Continue").color.a);
		// 16 clicks from level 1 would pass 15 if unbounded; the picker stops at 15 with Next off,
		// a lock shown and Continue at 0.2, and clicking it starts nothing and leaves Level at 0.
		for (int i = 0; i < 16; i++) Play.Do("click NextButton");
		Assert.False(Play.Get<GUITexture>("NextButton").enabled);
		Assert.True(Play.Get<GUITexture>("LevelLock").enabled);
		Assert.Equal(0.2f, Play.Get<GUITexture>("Continue").color.a);
		Play.Do("click HiddenSelector", "wait 0.4");
		Assert.Equal("LevelSelection", Play.Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void BackLeavesLevelSelectionAndUnlockAllHidesOnceAllAreUnlocked() {
		// Finishing level 15 leaves LevelsUnlocked at 16.
		Play.Start("LevelSelection", ("LevelsUnlocked", 16));
		// At 16 every level is unlocked, so the unlock-all button is hidden.
		Assert.False(Play.Find("UnlockAllLevel").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("lSelectionIndex"));
		Play.Do("click Back", "wait 0.4");
		Assert.Equal("SharkSelection", Play.Scene);
	}

	[Fact]
	public void LoadingGoesIntoTheChosenLevelOnceThenBackToLevelSelection() {
		Play.Start("MenuPage");
		// loadLevelName and intoGame are set by hand before Loading; Loading enters Level4 and
		// clears intoGame, so the next visit to Loading goes back to LevelSelection.
		GameHandler.Instance.loadLevelName = "Level4";
		LoadingPage.intoGame = true;
		Play.Do("load Loading", "wait 0.1");
		Assert.Equal("Level4", Play.Scene);
		Assert.False(LoadingPage.intoGame);
		Play.Do("load Loading", "wait 0.1");
		Assert.Equal("LevelSelection", Play.Scene);
	}

	[Fact]
	public void LevelCompleteShowsTheScoresRaisesTheBestAndNextGoesOnToTheNextLevel() {
		Play.Start("LevelComplete", ("Level", 3), ("LevelScore", 40), ("TotalScore", 100), ("LevelsUnlocked", 4));
		// The bonus for level 3 is 120 or 150, so it is read back from its text: with 120, the
		// total is 100 + 40 + 120 = 260 and the best score pushed is 40 + 120 = 160.
		int bonus = int.Parse(Play.Get<GUIText>("BonusScore").text);
		Assert.Contains(bonus, new[] { 120, 150 });
		Assert.Equal("40", Play.Get<GUIText>("ScoreText").text);
		Assert.Equal((140 + bonus).ToString(), Play.Get<GUIText>("TotalScore").text);
		Assert.Equal(40 + bonus, PlayerPrefs.GetInt("BestScore"));
		Assert.Contains("Play Games: push score " + (40 + bonus), Play.Said);
		Assert.Contains("Ads: reached LevelComplete", Play.Said);
		Play.Do("wait 2");
		Assert.Equal(0.455f, Play.Find("NextButton").transform.position.x, 3);
		Play.Do("click NextButton", "wait 0.4");
		// Next from level 3 saves Level 4 and Level4 as the level to load, then goes to
		// SharkSelection rather than straight to Loading.
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Level4", GameHandler.Instance.loadLevelName);
		Assert.True(LoadingPage.intoGame);
		Assert.Equal("SharkSelection", Play.Scene);
	}

	[Theory]
	[InlineData("Replay", "== scene SharkSelection")]
	[InlineData("Home", "== scene MenuPage")]
	[InlineData("Share", "Facebook: share")]
	[InlineData("MGames", "Ads: more games")]
	[InlineData("WatchVideoBTN", "Ads: rewarded video")]
	public void LevelCompleteButtonsReachTheirPlace(string button, string said) {
		Play.Start("LevelComplete", ("Level", 1));
		// Each button is identified only by the console line it writes or the scene it loads.
		Play.Do("wait 2", "click " + button, "wait 0.4");
		Assert.Contains(said, Play.Said);
	}

	[Fact]
	public void BestScoreIsKeptAndNotPostedWhenNotBeaten() {
		// A saved best of 500 is higher than this run's score, so it is kept and no score is
		// pushed.
		Play.Start("LevelComplete", ("Level", 1), ("LevelScore", 10), ("BestScore", 500));
		Assert.Equal(500, PlayerPrefs.GetInt("BestScore"));
		Assert.DoesNotContain("push score", Play.Said);
	}

	[Theory]
	[InlineData(6, true)]
	[InlineData(4, false)]
	[InlineData(0, false)]
	public void AchievementUnlocksOnEveryThirdUnlockedLevelAboveOne(int unlocked, bool unlocks) {
		Play.Start("LevelComplete", ("Level", 1), ("LevelsUnlocked", unlocked));
		// The achievement number is unlocked / 3 in integer division: 6 gives "unlock achievement
		// 2", while 4 (giving 1) and 0 (giving 0) must write nothing.
		Assert.Equal(unlocks, Play.Said.Contains("unlock achievement " + unlocked / 3));
	}

	[Fact]
	public void EachPopUpClosesWithItsOwnButtonsWhileTheOtherStaysOpen() {
		Play.Start("LevelComplete", ("Level", 1));
		var screen = LevelComplete.Instance;
		// Both pop-ups open at once, and each button must close only its own pop-up; 1 s after
		// RateMe_Yes the rating pop-up has moved to y -1.5.
		Assert.True(screen.showrating && screen.showShare);
		Play.Do("wait 1.5", "click ShareMe_No");
		Assert.False(screen.showShare);
		Assert.True(screen.showrating);
		Play.Do("click RateMe_Yes", "wait 1");
		Assert.False(screen.showrating);
		Assert.Equal(-1.5f, Play.Find("RateMe_Popup").transform.position.y, 3);
	}

	[Fact]
	public void LeavingLevelCompleteResetsSharkLevelPopupOnlyFromOneOrThree() {
		// Leaving the screen resets a saved 3 to 0 but keeps a 2.
		Play.Start("LevelComplete", ("SharkLevelPopup", 3));
		Play.Do("load MenuPage");
		Assert.Equal(0, PlayerPrefs.GetInt("SharkLevelPopup"));
		PlayerPrefs.SetInt("SharkLevelPopup", 2);
		Play.Do("load LevelComplete", "load MenuPage");
		Assert.Equal(2, PlayerPrefs.GetInt("SharkLevelPopup"));
	}

	[Theory]
	[InlineData("RetryButton", "== scene SharkSelection")]
	[InlineData("Home", "== scene MenuPage")]
	[InlineData("Mgames", "Ads: more games")]
	public void LevelFailTellsTheAdsAndItsButtonsReachTheirPlace(string button, string said) {
		Play.Start("LevelFail");
		// LevelFail reports itself to the ads with a 0 s delay as soon as it loads, before any
		// wait.
		Assert.Contains("Ads: reached LevelFail, ad after 0 s", Play.Said);
		Play.Do("wait 2");
		Assert.Equal(0.29f, Play.Find("Home").transform.position.y, 3);
		Play.Do("click " + button, "wait 0.4");
		Assert.Contains(said, Play.Said);
	}

	[Fact]
	public void GameWinAddsTheScoreAndBonusAndItsButtonsWork() {
		Play.Start("GameWin", ("Level", 15), ("LevelScore", 30), ("TotalScore", 1000));
		// TotalScore must gain the level score of 30 plus a bonus of 600 or 750, so 1000 + 30 +
		// bonus.
		Assert.Contains(PlayerPrefs.GetInt("TotalScore") - 1030, new[] { 600, 750 });
		Play.Do("wait 2", "click Share", "click MGames", "click Home", "wait 0.4");
		Assert.Contains("Facebook: share", Play.Said);
		Assert.Contains("Ads: more games", Play.Said);
		Assert.Equal("MenuPage", Play.Scene);
	}
}
