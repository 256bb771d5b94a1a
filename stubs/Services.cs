// Plain stand-ins for the ad, sign-in, leaderboard and share services, which can't be reached
// here: no ad is shown, nothing is rewarded, posted or shared; each call is logged.
using System;
using UnityEngine;

public enum ReachedPage { InGame, LevelFail, LevelComplete }
public enum RewardType { Coins }

public class AdsManager {
	public static readonly AdsManager Instance = new AdsManager();
	public float levelFailAdDelay;
	public float levelCompleteAdDelay;
	public bool IsRated;
	public bool IsShared;

	public void SetStatus(ReachedPage page, int index) { Debug.Log("Ads: reached " + page); }
	public void SetStatusWithDelay(ReachedPage page, float delay, int index) { Debug.Log("Ads: reached " + page + ", ad after " + delay + " s"); }
	public void ShowMoreGames() { Debug.Log("Ads: more games"); }
	public void ShowRewardedVideo(RewardType reward) { Debug.Log("Ads: rewarded video for " + reward + ", none shown"); }

	// Nothing else opens the level-complete screen's own pop-ups.
	public void ShowRateDialog(int level) {
		Debug.Log("Ads: rate dialog, level " + level);
		LevelComplete.Instance.gameObject.SendMessage("OnShowRatePopUp");
	}

	public void ShowShareDialog(int level) {
		Debug.Log("Ads: share dialog, level " + level);
		LevelComplete.Instance.gameObject.SendMessage("OnSharePopUp");
	}
}

public class PlayGameServicesHandler {
	public static readonly PlayGameServicesHandler Instance = new PlayGameServicesHandler();
	public void UnlockAchievement(int achievement) { Debug.Log("Play Games: unlock achievement " + achievement); }
	public void PushScoreToLeaderBoard(long score, Action<bool> onDone) { Debug.Log("Play Games: push score " + score); }
}

public class GPlusButtonHandler {
	public static readonly GPlusButtonHandler Instance = new GPlusButtonHandler();
	public void Hide() { Debug.Log("G+: hide button"); }
}

public class FacebookHandler {
	public static readonly FacebookHandler Instance = new FacebookHandler();
	public void Share() { Debug.Log("Facebook: share"); }
}
