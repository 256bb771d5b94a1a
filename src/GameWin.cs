/*
 * Drives the final win screen. Start adds the stored level score and a random bonus to
 * "TotalScore" and sizes the GUI textures to the screen. It then fades in the board, title, cup
 * and star before the three buttons slide into place one after another. Each frame the object
 * eases toward cameraRef01 and button clicks are checked. Home plays a shrink effect and loads
 * "MenuPage" after 0.3 seconds, Share calls FacebookHandler and MGames asks AdsManager to show
 * more games.
 */
using UnityEngine;
using System.Collections;

public class GameWin : MonoBehaviour {
    int CurrentLevel;
    int NextLevel;
    [SerializeField]
    GUITexture Title;

    [SerializeField]
    GUITexture Board;

    [SerializeField]
    GUITexture MGames;

    [SerializeField]
    GUITexture Share;

    [SerializeField]
    GUITexture Home;

    [SerializeField]
    GUITexture Cup;

    [SerializeField]
    GUITexture Star;

    public Transform cameraRef01;

    int Bonus;
    float delay;
    
    float buildTexPageWidth = 1280f;
	float buildTexPageHeight = 800f;
    void Awake()
    {
    }
    void Start()
    {
        // The previous level leaves game time paused, and the tween delays and the WaitForSeconds
        // in RequestToLoad only advance while it runs.
        Time.timeScale = 1f;

        CurrentLevel = PlayerPrefs.GetInt("Level");
        NextLevel = CurrentLevel + 1;

        // Integer Random.Range excludes its upper bound, so the factor is 4 or 5; at level 15 the
        // bonus is 600 or 750.
        Bonus = CurrentLevel * 10 * UnityEngine.Random.Range(4, 6);

        // This runs on every Start, so each visit to this scene adds LevelScore and the bonus
        // again.
        PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + PlayerPrefs.GetInt("LevelScore") + Bonus);

        GuiTextureSizer(Board, 769f,539f);
		GuiTextureSizer(Title, 381f,50f);
		GuiTextureSizer(Cup,194f,240f);
		ButtonTextureSizer(MGames, 106f,106f);
		ButtonTextureSizer(Share, 106f,106f);
		ButtonTextureSizer(Home, 106f,106f);
		GuiTextureSizer(Star,365f,301f);
		EntryAnimation();
    }

    void EntryAnimation()
    {

        // Timeline: board and title fade from 0.5 s, cup and star from 0.6 s, then Home, Share and
        // MGames start moving at 1.0, 1.1 and 1.2 s.
        delay = 0.5f;
        // Board
        iTween.FadeTo(Board.gameObject, iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear));

       iTween.FadeTo(Title.gameObject, iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear));
       delay+= 0.1f;
        // Cup
        iTween.FadeTo(Cup.gameObject, iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear));

        iTween.FadeTo(Star.gameObject, iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear));
        delay += 0.4f;
        //Buttons
        iTween.MoveTo(Home.gameObject, iTween.Hash("position", new Vector3(0.3f, 0.3f, 2f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
        delay += 0.1f;
        iTween.MoveTo(Share.gameObject, iTween.Hash("position", new Vector3(0.45f, 0.3f, 2f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
        delay += 0.1f;
        iTween.MoveTo(MGames.gameObject, iTween.Hash("position", new Vector3(0.6f, 0.3f, 2f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
    }

    void OnButtonClick(GameObject btnEffect)
    {
		
        // Two tweens on the same button: a quick pop to 0.02 in x and y, then from 0.05 s a shrink
        // to zero; z is taken from this object's scale, not the button's.
        iTween.ScaleTo(btnEffect, iTween.Hash("scale", new Vector3(0.02f, 0.02f, transform.localScale.z), "time", 0.1f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(btnEffect, iTween.Hash("scale", new Vector3(0f, 0f, transform.localScale.z), "time", 0.1f, "delay", 0.05f, "easetype", iTween.EaseType.linear));
		
    }

	IEnumerator RequestToLoad (string levelName){

		yield return new WaitForSeconds (0.3f);
		
		Application.LoadLevel(levelName);

	}

	void RequestToLoadAds()
	{

	}

	void callLCad()
	{

	}	

    void Update()
    {
       // Each frame covers deltaTime*3 of the remaining distance, so at 60 fps the object closes
       // about 5% of the gap per frame.
       transform.position=Vector3.Lerp (transform.position,cameraRef01.position,Time.deltaTime*3);
	   InputActions();
    }

    void InputActions()
   {
	if (Input.GetMouseButtonDown (0)) 
		{
			// The three checks are separate ifs, so a click inside overlapping rects triggers
			// every matching button.
			if (Home.GetScreenRect().Contains(Input.mousePosition))
            {
			 OnButtonClick(Home.gameObject);
             
             NextLevel = NextLevel - 1;
			
			StartCoroutine(RequestToLoad("MenuPage"));
		    }
            if (Share.GetScreenRect().Contains(Input.mousePosition))
            {
				OnButtonClick(Share.gameObject);
				FacebookHandler.Instance.Share();
            }
			if (MGames.GetScreenRect().Contains(Input.mousePosition))
            {
				OnButtonClick(MGames.gameObject);
				AdsManager.Instance.ShowMoreGames();
            }
        }
   }
	
	void GuiTextureSizer( GUITexture guiTexture, float textureWidth, float textureHeight)
	{
		guiTexture.pixelInset = new Rect(0, 0, Screen.width * (textureWidth/buildTexPageWidth), Screen.height * (textureHeight/buildTexPageHeight));
	}
	
	/// <summary>
	/// Both sides are scaled by screen width so buttons stay square; a 106-pixel button on a
	/// 1920-wide screen becomes 159 by 159.
	/// </summary>
	void ButtonTextureSizer(GUITexture guiTexture, float textureWidth, float textureHeight)
	{
		guiTexture.pixelInset = new Rect(0, 0, Screen.width * (textureWidth/buildTexPageWidth), Screen.width * (textureHeight/buildTexPageWidth));
	}
}
