/*
 * Shows the level-complete screen: scores the finished level, updates the stored best and total
 * scores, and animates the results board, buttons and optional rate and share popups. Start reads
 * the level and level score from PlayerPrefs, adds a random bonus, writes the new totals back,
 * sizes every texture for the current screen, notifies AdsManager and then runs the entry
 * animation. Each frame, Update moves this object toward cameraRef01, closes an open popup when
 * its Yes or No button is clicked, and then hit-tests the menu buttons. The showrating and
 * showShare flags, set by the popup methods and cleared by the hide methods, decide whether popup
 * buttons respond to clicks.
 */
using UnityEngine;
using System.Collections;

public class LevelComplete : MonoBehaviour 
{
	//Private variables
	[SerializeField] GUITexture WatchVideoBTN;
	private long BestScoreToLB;
	private int CurrentLevel;
	private int NextLevel;
	private static LevelComplete _instance = null;
	/// <summary>
	/// Lazy lookup: the first read searches the scene with FindObjectOfType and caches the result,
	/// and the setter lets other code replace or clear the cached instance.
	/// </summary>
	public static LevelComplete Instance
	{
		get 
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof (LevelComplete)) as LevelComplete;
			}		
			return _instance; 
		}
		set { _instance = value; }
	}


	//Variables Declaration
	public GUITexture NextButton;
	public GUITexture Title;
	public GUITexture Board;
	public GUITexture MGames, Share, LBoard, Achieve, Home, Replay, LevelCompleteTitle;
	public GUITexture RateMe_Faded,RateMe_Popup,RateMe_Yes,RateMe_No;
	public GUITexture ShareMe_Popup,ShareMe_Yes,ShareMe_No;
	public GUIText ScoreText;
	public GUIText TotalScore, BonusScore;
	int Bonus;
	public UnityEngine.UI.Text RateText,ShareText;
	public Transform cameraRef01;
	public bool showrating;
	public bool showShare;
	float delay;
	float buildTexPageWidth = 1280.0f ;	//game page Width
	float buildTexPageHeight = 800.0f ;	//game page Height

	void	Awake()
	{
		GPlusButtonHandler.Instance.Hide();
		// Seeds BestScore with 0 on first run, so the best-score comparison in Start has a stored
		// value to read.
		if(!PlayerPrefs.HasKey("BestScore"))
		{
			PlayerPrefs.SetInt("BestScore",0);
		}
	}

	void	ShowRateText()
	{
		RateText.enabled = true;

	}

	void	ShowShareText()
	{
		ShareText.enabled = true;

	}


	/// <summary>
	/// Slides the rate popup and its Yes button to y 0.33 after 0.2 s. The No button goes to y
	/// 0.695 and only starts after 1.0 s, so it appears later than the rest. The dim layer fades to
	/// alpha 0.6.
	/// </summary>
	void	OnShowRatePopUp()
	{
		// Invoke finds the method by its name string, so renaming ShowRateText breaks this call
		// without a compile error.
		Invoke("ShowRateText" , 0.3f);
		showrating = true;
		iTween.FadeTo(RateMe_Faded.gameObject , iTween.Hash("a", 0.6f, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.linear ));
		iTween.MoveTo(RateMe_Popup.gameObject , iTween.Hash("y", 0.33f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack ));
		iTween.MoveTo(RateMe_Yes.gameObject , iTween.Hash("y", 0.33f , "time", 0.35f , "delay", 0.2f , "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(RateMe_No.gameObject , iTween.Hash("y", 0.695f, "time", 0.35f, "delay", 1.0f, "easetype", iTween.EaseType.easeOutBack ));
	}

	void	OnSharePopUp()
	{

		showShare = true;
		Invoke ("ShowShareText" , 0.3f);
		iTween.FadeTo(RateMe_Faded.gameObject , iTween.Hash("a", 0.6f, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.linear ));
		iTween.MoveTo(ShareMe_Popup.gameObject , iTween.Hash("y", 0.33f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack ));
		iTween.MoveTo(ShareMe_Yes.gameObject , iTween.Hash("y", 0.33f , "time", 0.35f , "delay", 0.2f , "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(ShareMe_No.gameObject , iTween.Hash("y", 0.695f, "time", 0.35f, "delay", 1.0f, "easetype", iTween.EaseType.easeOutBack ));
	}

	//Initialize variables before any variable or method is called
	void Start() 
	{
		//Time Scale will be set to normal
		Time.timeScale = 1.0f;

		// Grants one achievement for every third unlocked level: 6 unlocked levels unlock
		// achievement 2, and 9 unlock achievement 3.
		if(PlayerPrefs.GetInt("LevelsUnlocked") % 3 == 0 && PlayerPrefs.GetInt("LevelsUnlocked")>1)
		{
			PlayGameServicesHandler.Instance.UnlockAchievement(PlayerPrefs.GetInt("LevelsUnlocked")/3);
		}



		CurrentLevel = PlayerPrefs.GetInt ("Level");
		NextLevel = CurrentLevel + 1;

		// Random.Range with two ints excludes the upper bound, so the multiplier is 4 or 5. On
		// level 3 the bonus is 120 or 150.
		Bonus = CurrentLevel * 10 * UnityEngine.Random.Range(4,6);

		// The leaderboard is updated only when this level's score plus bonus beats the stored
		// best.
		if(PlayerPrefs.GetInt("BestScore") < PlayerPrefs.GetInt("LevelScore") + Bonus)
		{
			PlayerPrefs.SetInt("BestScore", PlayerPrefs.GetInt("LevelScore") + Bonus);
			BestScoreToLB = PlayerPrefs.GetInt("BestScore");
			PlayGameServicesHandler.Instance.PushScoreToLeaderBoard(BestScoreToLB,null); // This link the score to the best android leaderboard
		}

		// The total score grows each time Start runs, so loading this scene again for the same
		// level adds the score again.
		PlayerPrefs.SetInt ("TotalScore", PlayerPrefs.GetInt ("TotalScore") + PlayerPrefs.GetInt ("LevelScore") + Bonus);

		ScoreText.text = string.Empty + PlayerPrefs.GetInt ("LevelScore").ToString ();
		TotalScore.text = string.Empty + PlayerPrefs.GetInt ("TotalScore").ToString ();
		BonusScore.text = string.Empty + Bonus.ToString ();

		// Font size is 2.8% of screen width, so a 1280-pixel-wide screen gets 35.84, rounded to
		// 36.
		BonusScore.fontSize = Mathf.RoundToInt (Screen.width * 0.028f);
		ScoreText.fontSize = Mathf.RoundToInt (Screen.width * 0.028f);
		TotalScore.fontSize = Mathf.RoundToInt(Screen.width * 0.028f);

		GuiTextureSizer (WatchVideoBTN, 228.0f, 90.0f);
		GuiTextureSizer (LevelCompleteTitle, 356.0f, 66.0f);
		GuiTextureSizer (Board, 805.0f, 660.0f);
		GuiTextureSizer (Title, 629.0f, 276.0f);
		ButtonTextureSizer (NextButton, 128.0f, 128.0f);
		ButtonTextureSizer (MGames, 106.0f, 106.0f);
		ButtonTextureSizer (Share, 106.0f, 106.0f);
		ButtonTextureSizer (Home, 106.0f, 106.0f);
		ButtonTextureSizer (Replay, 106.0f, 106.0f);
		GuiTextureSizer (RateMe_Faded, buildTexPageWidth, buildTexPageHeight);
		GuiTextureSizer (RateMe_Popup, 770.0f, 427.0f);
		GuiTextureSizer (RateMe_Yes, 130.0f, 62.0f);
		GuiTextureSizer (RateMe_No, 66.0f, 62.0f);
		GuiTextureSizer (RateMe_Faded, buildTexPageWidth, buildTexPageHeight);
		GuiTextureSizer (ShareMe_Popup, 770.0f, 427.0f);
		GuiTextureSizer (ShareMe_Yes, 130.0f, 62.0f);
		GuiTextureSizer (ShareMe_No, 66.0f, 62.0f);

		AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelComplete,AdsManager.Instance.levelCompleteAdDelay,0);

		// AdsManager asks for the rate and share dialogs only while the player has not already
		// rated or shared.
		if(!AdsManager.Instance.IsRated)
		{
			AdsManager.Instance.ShowRateDialog(CurrentLevel);
		}
		if(!AdsManager.Instance.IsShared)
		{
			AdsManager.Instance.ShowShareDialog(CurrentLevel);
		}
		EntryAnimation();
	}

	//Animation Entry animation
	void EntryAnimation()
	{
		// The delay is stepped up between tweens so the elements arrive one after another: board
		// and title at 0.5 s, the three score texts at 0.8, 0.9 and 1.0 s, and Home, Replay, Next,
		// MGames and Share from 1.1 s to 1.5 s.
		delay = 0.5f;
		iTween.FadeTo(Board.gameObject , iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear ));
		iTween.FadeTo(Title.gameObject , iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear ));

		delay += 0.3f;
		iTween.MoveTo(ScoreText.gameObject , iTween.Hash("x", 0.585f, "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
		delay += 0.1f;
		iTween.MoveTo(BonusScore.gameObject , iTween.Hash("x", 0.585f, "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack ));
		delay += 0.1f;
		iTween.MoveTo(TotalScore.gameObject , iTween.Hash("x", 0.585f, "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack ));

		delay += 0.1f;
		iTween.MoveTo(Home.gameObject , iTween.Hash("position", new Vector3(0.24f, 0.3f, 10f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack ));
		delay += 0.1f;
		iTween.MoveTo(Replay.gameObject , iTween.Hash("position", new Vector3(0.34f, 0.3f, 10f),"time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
		delay += 0.1f;
		iTween.MoveTo(NextButton.gameObject , iTween.Hash("position", new Vector3(0.455f, 0.3f, 10f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack ));		
		delay += 0.1f;
		iTween.MoveTo(MGames.gameObject , iTween.Hash("position", new Vector3(0.58f, 0.3f, 10), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
		delay += 0.1f;
		iTween.MoveTo(Share.gameObject , iTween.Hash("position", new Vector3(0.68f, 0.3f, 10), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack ));
	}

	void	RequestToLoadAds()
	{
	}

	void	callLCad()
	{
		Debug.Log("callLCad");
	}

	//Animaton to be played on Button click
	void OnButtonClick(GameObject btnEffect) 
	{
		iTween.ScaleTo( btnEffect, iTween.Hash("scale" , new Vector3(0.02f, 0.02f, transform.localScale.z),"time", 0.1f, "easetype", iTween.EaseType.easeOutBack ));
		iTween.ScaleTo( btnEffect, iTween.Hash("scale", new Vector3(0, 0, transform.localScale.z), "time", 0.1f, "delay", 0.05f, "easetype", iTween.EaseType.linear ));
	}

	/// <summary>
	/// The 0.3 s wait lets the click animation play before Application.LoadLevel replaces the
	/// scene.
	/// </summary>
	IEnumerator		RequestToLoad(string levelName)
	{
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel(levelName);
	}

	void Update()
	{
		// Moves this object 3 × deltaTime of the remaining distance toward cameraRef01 each frame,
		// so it slows as it gets close.
		transform.position = Vector3.Lerp(transform.position, cameraRef01.position, Time.deltaTime * 3);

		if(Input.GetMouseButtonDown(0))
		{
			// Each popup is hit-tested only while its flag is set. Both popups are checked on the
			// same click, and InputActions still runs afterwards.
			if(showrating)
			{
				if(RateMe_Yes.GetScreenRect().Contains(Input.mousePosition)) 
				{
					HideRating();
					Debug.Log("RateYes");
				}
				if(RateMe_No.GetScreenRect().Contains(Input.mousePosition)) 
				{
					HideRating();
					Debug.Log("RateNo");
				}
			}
			if(showShare)
			{
				if(ShareMe_Yes.GetScreenRect().Contains(Input.mousePosition)) 
				{
					HideShare();
					Debug.Log("ShareYes");

				}
				if(ShareMe_No.GetScreenRect().Contains(Input.mousePosition)) 
				{
					HideShare();
					Debug.Log("ShareNo");

				}
			}
		}



		InputActions();

	}
	void CheckForRateOrSharePopUp()
	{
	}
	void RequestToCheckShareRatePopUp()
	{
	}
	/// <summary>
	/// Fades the dim layer out and moves the popup and its buttons to y -1.5, below the visible
	/// screen, clearing showrating first so later clicks on those spots are ignored.
	/// </summary>
	void HideRating()
	{
		showrating = false;
		RateText.enabled = false;
		iTween.FadeTo(RateMe_Faded.gameObject , iTween.Hash("a", 0f, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.linear ));
		iTween.MoveTo(RateMe_Popup.gameObject , iTween.Hash("y", -1.5f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack ));
		iTween.MoveTo(RateMe_Yes.gameObject , iTween.Hash("y", -1.5f , "time", 0.35f , "delay", 0.2f , "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(RateMe_No.gameObject , iTween.Hash("y", -1.5f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack ));
	}
	/// <summary>
	/// Only showShare is cleared here; the rate popup keeps its own flag.
	/// </summary>
	void HideShare()
	{
		showShare = false;
		ShareText.enabled = false;
		// The share popup uses the same dim layer, RateMe_Faded, as the rate popup.
		iTween.FadeTo(RateMe_Faded.gameObject , iTween.Hash("a", 0f, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.linear ));
		iTween.MoveTo(ShareMe_Popup.gameObject , iTween.Hash("y", -1.5f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack ));
		iTween.MoveTo(ShareMe_Yes.gameObject , iTween.Hash("y", -1.5f , "time", 0.35f , "delay", 0.2f , "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(ShareMe_No.gameObject , iTween.Hash("y", -1.5f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack ));
	}

	void InputActions()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// Each button is tested independently, so a click inside overlapping rectangles
			// triggers every matching button.
			if (NextButton.GetScreenRect().Contains(Input.mousePosition)) 
			{
				OnButtonClick(NextButton.gameObject);
				LoadingPage.intoGame = true;
				// Stores the next level for the game scene. Finishing level 4 saves Level 5 and
				// sets loadLevelName to "Level5".
				PlayerPrefs.SetInt("Level", NextLevel);
				GameHandler.Instance.loadLevelName = "Level" + NextLevel.ToString();
				StartCoroutine(RequestToLoad("SharkSelection"));
			}

			if (Replay.GetScreenRect().Contains(Input.mousePosition)) 
			{
				OnButtonClick(Replay.gameObject);
				NextLevel = NextLevel - 1;
				StartCoroutine(RequestToLoad("SharkSelection"));
			}

			if (Home.GetScreenRect().Contains(Input.mousePosition)) 
			{
				OnButtonClick(Home.gameObject);
				NextLevel = NextLevel - 1;	
				StartCoroutine(RequestToLoad("MenuPage"));
			}

			// The rewarded-video button responds only while its GameObject is active in the
			// hierarchy.
			if(WatchVideoBTN.GetScreenRect().Contains(Input.mousePosition) && WatchVideoBTN.gameObject.activeInHierarchy)
			{
				AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);
				Debug.Log("WatchVideoBTN");
			}

			if(Share.GetScreenRect().Contains(Input.mousePosition))
			{
				OnButtonClick(Share.gameObject);
				print("Share");
				FacebookHandler.Instance.Share();
			}


			if (MGames.GetScreenRect().Contains(Input.mousePosition)) 
			{
				OnButtonClick(MGames.gameObject);
				AdsManager.Instance.ShowMoreGames();
				print("ShowMoreGames");
			}
		}
	}

	/// <summary>
	/// Scales a size designed for a 1280×800 page to the actual screen, one axis at a time. On
	/// 1920×1080, Board's 805×660 becomes 1207.5×891.
	/// </summary>
	void	GuiTextureSizer(GUITexture guiTexture , float textureWidth , float textureHeight)
	{
		guiTexture.pixelInset = new Rect (0.0f, 0.0f, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight / buildTexPageHeight));
	}

	/// <summary>
	/// Uses the width ratio for both sides, so buttons stay square. A 128×128 button on a 1920-wide
	/// screen becomes 192×192 at any height.
	/// </summary>
	void	ButtonTextureSizer(GUITexture guiTexture , float textureWidth , float textureHeight)
	{
		guiTexture.pixelInset = new Rect (0.0f, 0.0f, Screen.width * (textureWidth / buildTexPageWidth), ((Screen.width * (textureHeight / buildTexPageWidth))));
	}


	void OnDisable()
	{
		print("Disable");
		// Resets SharkLevelPopup to 0 only when it is 1 or 3. Any other value is left as it is.
		if(PlayerPrefs.GetInt("SharkLevelPopup") == 3 || PlayerPrefs.GetInt("SharkLevelPopup") == 1) 
		{
			PlayerPrefs.SetInt("SharkLevelPopup", 0);		
		}	
	}

}
