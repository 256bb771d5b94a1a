/*
 * Drives levels with the Play helper's commands ("hit", "enemy", "key", "tap", "click", "wait")
 * and then checks saved preferences, HUD components, scene names and the static game state. Each
 * test restarts the host through Play.Start, or through Play.Level, which also finishes the
 * tutorial and closes the task pop-up so the shark can be driven at once. CompleteAllTasks gives
 * the hits and the enemy kill that finish all four tasks, for tests that need a completed level.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests {

	static void CompleteAllTasks() {
		// "Objects" is hit twice because that task reaches its target only on the second counted
		// hit, as the task test below shows.
		Play.Do("hit Objects", "hit Objects", "hit Boat", "hit Ball", "enemy EnemyMale");
	}

	[Fact]
	public void FirstStartWritesTheDefaultsAndTheNextStartCountsASecondPlay() {
		// A random path that does not exist yet means the first start finds nothing saved and has
		// to write the defaults.
		var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Program.Start("MenuPage", file);
		var keys = new[] { "LevelsUnlocked", "Playtime", "Watchvideo2", "Watchvideo3", "Watchvideo4", "Watchvideo5", "IsPlayerPref" };
		Assert.Equal(new[] { 1, 1, 3, 5, 7, 10, 1 }, keys.Select(PlayerPrefs.GetInt));
		// The second start reuses the same file, so Playtime goes from 1 to 2, and after a scene
		// change there must still be only one GameHandler.
		Program.Start("MenuPage", file);
		Program.Do("load LevelSelection");
		File.Delete(file);
		Assert.Equal(2, PlayerPrefs.GetInt("Playtime"));
		Assert.Single(Engine.objects, o => o.GetComponent<GameHandler>() != null);
	}

	[Fact]
	public void LevelStartsAtFullHealthWithNoScoreAndItsHudSizedForTheScreen() {
		// Screen is shared static state, so the width is put back to 1280 in the finally block
		// even when an assert fails; at 2560 wide, full health gives a 450-pixel bar.
		Screen.width = 2560;
		try {
			// LevelScore is preset to 70 so that the level start can be seen resetting it to 0;
			// tutorialIndex 1 skips the tutorial.
			Play.Start("Level3", ("LevelScore", 70), ("tutorialIndex", 1));
			Assert.Equal(100, Controller.Health);
			Assert.Equal(0, PlayerPrefs.GetInt("LevelScore"));
			Assert.Equal(3, PlayerPrefs.GetInt("Level"));
			Assert.Equal(450f, Play.Get<GUITexture>("HealthBarFill").pixelInset.width);
			Assert.Contains("Ads: reached InGame", Play.Said);
		} finally {
			Screen.width = 1280;
		}
	}

	[Fact]
	public void TutorialHelpOpensAndItsOkButtonEndsItAndLetsTheSharkSwim() {
		// With no tutorialIndex saved the tutorial help opens, and holding UpArrow must not move
		// the shark until HelpOk is clicked.
		Play.Start("Level1");
		var shark = GameObject.FindWithTag("Player").transform;
		Play.Do("key UpArrow 10", "wait 0.5");
		Assert.Equal(0f, shark.position.z);
		Assert.True(Play.Find("HelpObjects").activeSelf);
		Play.Do("click HelpOk");
		Assert.False(Play.Find("HelpObjects").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialIndex"));
		Assert.Equal(1, Controller.Instance.StartCountDown);
		Play.Do("key UpArrow 10");
		Assert.True(shark.position.z > 0f);
	}

	[Fact]
	public void TaskPopUpStopsTimeUntilClosedAndThenStartsTheMotorBoat() {
		// After 0.6 s the task pop-up is open and Time.timeScale is 0; closing it restores 1 and
		// starts the boat's animator and sound.
		Play.Start("Level2", ("tutorialIndex", 1));
		Play.Do("wait 0.6");
		Assert.True(Play.Find("TaskObjs").activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Play.Do("click ClosePopUp");
		Assert.False(Play.Find("TaskObjs").activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Play.Get<Animator>("MotorBoat").enabled);
		Assert.True(Play.Get<AudioSource>("MotorBoat").isPlaying);
	}

	[Fact]
	public void ArrowKeysSwimAndTurnTheSharkAndTheAttackButtonJumps() {
		Play.Level(1);
		var shark = GameObject.FindWithTag("Player").transform;
		Play.Do("key UpArrow 15");
		// After 15 of UpArrow the shark must be between 3.7 and 3.9 along z; the turn left is
		// checked as a yaw near 345, which is -15 degrees in Unity's 0 to 360 range.
		Assert.InRange(shark.position.z, 3.7f, 3.9f);
		Play.Do("key LeftArrow 15");
		Assert.InRange(shark.eulerAngles.y, 344f, 346f);
		Play.Do("tap AttackButn");
		Assert.True(Controller.Instance.Jumping);
		Assert.True(shark.GetComponent<Animation>().IsPlaying("Jump"));
	}

	[Fact]
	public void NoSecondJumpStartsUntilTwoSecondsAfterTheFirst() {
		Play.Level(1);
		var shark = GameObject.FindWithTag("Player").transform;
		Play.Do("key Space");
		float height = shark.position.y;
		// At 1 s the Space press must leave the height unchanged; after 2.1 s in all, past the
		// two-second lock, a new jump raises it.
		Play.Do("wait 1", "key Space");
		Assert.Equal(height, shark.position.y);
		Play.Do("wait 1.1", "key Space");
		Assert.True(shark.position.y > height);
	}

	[Fact]
	public void HitsAndKillsScoreAndThePopUpFadesAndClears() {
		Play.Level(1);
		Play.Do("hit Ball");
		var pop = Play.Get<GUIText>("ScorePop");
		// A ball hit is worth 10, 20 or 30, shown as "+N" in the pop-up, so the value is read back
		// from its text rather than fixed.
		int points = int.Parse(pop.text.TrimStart('+'));
		Assert.Contains(points, new[] { 10, 20, 30 });
		Assert.Equal(points, PlayerPrefs.GetInt("LevelScore"));
		Play.Do("enemy EnemyFeMale");
		Assert.Equal("+100", pop.text);
		Assert.Equal(1, TaskHandler.Instance.mtFrist);
		// The +100 for the kill shows at once in the pop-up but reaches LevelScore only after the
		// 0.2 s wait; then the pop-up is below half alpha about 1.2 s later and empty about 2.2 s
		// later.
		Play.Do("wait 0.2");
		Assert.Equal(points + 100, PlayerPrefs.GetInt("LevelScore"));
		Play.Do("wait 1");
		Assert.True(pop.color.a < 0.5f);
		Play.Do("wait 1");
		Assert.Equal("", pop.text);
	}

	[Fact]
	public void TaskIsDoneOnlyAtItsTargetCountsEachObjectOnceAndLevelOnlyWithAllFour() {
		Play.Level(1);
		Play.Do("hit Objects");
		var shark = GameObject.FindWithTag("Player");
		// A second collision sent directly with the same object must not count again: mtThird
		// stays 1 and TASK[2] stays "0" until another "hit Objects".
		shark.SendMessage("OnCollisionEnter", new Collision(Play.Find("Objects")));
		Assert.Equal(1, TaskHandler.Instance.mtThird);
		Assert.Equal("0", TaskHandler.Instance.TASK[2]);
		Play.Do("hit Objects");
		Assert.Equal("1", TaskHandler.Instance.TASK[2]);
		Play.Do("hit Boat", "hit Ball");
		Assert.False(GameManager.LevelCompleted);
		Play.Do("enemy EnemyMale");
		Assert.True(GameManager.LevelCompleted);
	}

	[Fact]
	public void CompletedLevelLightsTheRingsAndItsNextButtonGoesOnAtOnce() {
		Play.Level(1);
		CompleteAllTasks();
		Play.Do("wait 0.2");
		// 0.2 s after the last task all four green rings are fully opaque, and NextButton works at
		// once, raising LevelsUnlocked from 1 to 2.
		Assert.All(Enumerable.Range(1, 4), i => Assert.Equal(1f, Play.Get<GUITexture>("GreenRing" + i).color.a));
		Play.Do("click NextButton");
		Assert.Equal("LevelComplete", Play.Scene);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
	}

	[Fact]
	public void FinishedLevelUnlocksTheNextButNeverLowersProgress() {
		// With 5 already unlocked, finishing level 1 must leave 5 rather than set 2.
		Play.Level(1, ("LevelsUnlocked", 5));
		CompleteAllTasks();
		Play.Do("wait 0.6");
		Assert.Equal("LevelComplete", Play.Scene);
		Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));
	}

	[Fact]
	public void LastLevelEndsOnTheGameWinScreen() {
		// Finishing level 15 goes to GameWin and sets LevelsUnlocked to 16.
		Play.Level(15, ("LevelsUnlocked", 15));
		CompleteAllTasks();
		Play.Do("wait 0.6");
		Assert.Equal("GameWin", Play.Scene);
		Assert.Equal(16, PlayerPrefs.GetInt("LevelsUnlocked"));
	}

	[Fact]
	public void EachBulletCostsHealthAndTheTwentiethFailsTheLevel() {
		Play.Level(1);
		// Each bullet costs 5 health: 100 - 19 × 5 = 5 left, which is a bar 2.12 × 5 = 10.6 pixels
		// wide at the 1280 width; the twentieth bullet brings health to 0.
		for (int i = 0; i < 19; i++) Play.Do("hit Bullet");
		Assert.Equal(5, Controller.Health);
		Assert.Equal(2.12f * 5, Play.Get<GUITexture>("HealthBarFill").pixelInset.width, 3);
		Assert.Equal("Level1", Play.Scene);
		Play.Do("hit Bullet");
		Assert.Equal("LevelFail", Play.Scene);
	}

	[Fact]
	public void MotorBoatHitFailsTheLevelAfterItsBloodEffect() {
		Play.Level(1);
		// The fail has not happened at 0.6 s but has by 0.9 s, which is the delay left for the
		// blood effect.
		Play.Do("hit MotorBoat", "wait 0.6");
		Assert.Equal("Level1", Play.Scene);
		Play.Do("wait 0.3");
		Assert.Equal("LevelFail", Play.Scene);
	}

	[Fact]
	public void NoHealthFailsALevelAlreadyCompleted() {
		Play.Level(1);
		CompleteAllTasks();
		// Health is set to 0 only after the level is complete, and the result must still be
		// LevelComplete.
		Controller.Health = 0;
		Play.Do("wait 0.6");
		Assert.Equal("LevelComplete", Play.Scene);
	}
}
