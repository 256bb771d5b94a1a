/*
 * Runs one gameplay level. It reads the level number from the scene name and stores it as "Level".
 * On completion it unlocks the next level and loads "LevelComplete", or "GameWin" after level 15.
 * SetToLevelCompleteState sets LevelCompleted and schedules FinishLevel half a second later, and a
 * click on NextButton once LevelCompleted is set runs FinishLevel at once. The static counters,
 * including the TargetsFinished that Enemy increments, are reset in Start because statics survive
 * scene loads.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	static GameManager _instance;
	
	public int LevelTarget;
	public int CurrentLevel;
	public static int TargetsFinished = 0;
	public static bool LevelCompleted = false;
	public GUITexture CongratsBoard;
	public GUITexture NextButton;
	public GUITexture Share;
	public GameObject Controlls;
	public AudioClip CongratsSound;

	public AudioSource audiosource;
	
	public static int TargetRef = 0;
	
	public static GameManager Instance
	{ 
		get
		{ 
			if(_instance == null) 
			{ 
				_instance = FindObjectOfType<GameManager>();
			}

			return _instance;
		} 
	}

	public GUIText[] UIGUIText;

	// mts fade
	public GUITexture mtsFade;

	// in game tutorial text
	public GUITexture tutorialText;

	private float buildTexPageWidth = 1280f;
	private float buildTexPageHeight = 800f;

	void Start()
	{
		GPlusButtonHandler.Instance.Hide();

		foreach (GUIText uiGUIText in UIGUIText)
		{
			// Text size follows screen width with integer division: a 1280-wide screen gives 1280
			// / 48 = 26.
			uiGUIText.fontSize = Screen.width / 48;
		}
		
		TargetRef = LevelTarget;

		Time.timeScale = 1f;
		TargetsFinished = 0;
		LevelCompleted = false;
		
		AssignCurrentLevel();
		
		PlayerPrefs.SetInt("Level", CurrentLevel);
		
		Controlls = GameObject.Find("Controlls");

		print ("ingame ad");
		AdsManager.Instance.SetStatus ( ReachedPage.InGame ,0);
		
	}

	void Update()
	{
		
		InputActions();

	}

	public void SetToLevelCompleteState()
	{
		AudioSource.PlayClipAtPoint(Resources.Load("Congrats") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
		Invoke("FinishLevel", 0.5f);
		LevelCompleted = true;
	}

	// All Input Actions
	void InputActions()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (NextButton.GetScreenRect().Contains(Input.mousePosition) && LevelCompleted)
			{
				// The pending FinishLevel dies with this scene, so progress is stored here first.
				FinishLevel();
				// Level 15 leads to the final screen, as in FinishLevel.
				if ( CurrentLevel != 15 )
				{
					Time.timeScale = 1f;
					Application.LoadLevel("LevelComplete");
				}
				else
				{
					Time.timeScale = 1f;
					Application.LoadLevel("GameWin");
				}

			}
		}
	}

	// Assigning Current Level
	void AssignCurrentLevel()
	{
		string CurLevString = Application.loadedLevelName;
		// Everything after the first five characters must be the number, so a scene named like
		// "Level7" gives 7; int.Parse throws if the rest is not an integer.
		string CurLevNumber = CurLevString.Substring(5);
		CurrentLevel = int.Parse(CurLevNumber);
	}

	void FinishLevel() 
	{
		// Pauses game time until the next scene takes over; GameWin's Start sets it back to 1.
		Time.timeScale = 0f;
		Controlls.gameObject.SetActive(false);
		
		// Only ever raises the value: replaying level 3 with 9 unlocked leaves 9, while finishing
		// level 9 stores 10.
		if(CurrentLevel+1 > PlayerPrefs.GetInt("LevelsUnlocked"))
			PlayerPrefs.SetInt("LevelsUnlocked", CurrentLevel+1);
		
		if (CurrentLevel != 15) 
		{
			Application.LoadLevel("LevelComplete");  
		}
		else
		{
			Application.LoadLevel("GameWin");
		}
	}

	void GuiTextureSizer( GUITexture guiTexture, float textureWidth, float textureHeight)
	{
		// Scales a size laid out for a 1280x800 page to the current screen, so a 640-wide texture
		// on a 1920-wide screen gets 960 pixels.
		guiTexture.pixelInset = new Rect(0, 0, Screen.width * (textureWidth/buildTexPageWidth), Screen.height * (textureHeight/buildTexPageHeight));
	}
		
}
