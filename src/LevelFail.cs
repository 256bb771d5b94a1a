/*
 * Shows the level-fail screen. Start sizes the board, title and buttons from their 1280×800 design
 * sizes, tells AdsManager the fail page was reached, and starts a staggered entry animation.
 * Update moves this object toward cameraRef01 and checks clicks on Retry, Home and More Games,
 * which play a click effect and load a scene after a short wait.
 */
using UnityEngine;
using System.Collections;

public class LevelFail : MonoBehaviour 
{
	//Declaration of variables
	public GUITexture Title;
	public GUITexture Board;
	public GUITexture RetryButton;
	public GUITexture Mgames,Home,KeepPlaying;
	public Transform cameraRef01;
	float delay;

	float buildTexPageWidth = 1280.0f ;	//game page Width
	float buildTexPageHeight = 800.0f ;	//game page Height

	void	Awake()
	{
			
	}

	void Start () 
	{
		GPlusButtonHandler.Instance.Hide();

		GuiTextureSizer (Board, 805.0f, 660.0f);
		// GuiTextureSizer scales width and height separately, so these textures stretch with the
		// screen's aspect ratio.
		GuiTextureSizer (KeepPlaying, 424.0f, 211.0f);
		GuiTextureSizer (Title, 307.0f, 58.0f);
		// ButtonTextureSizer uses the width ratio for both sides, so a 128-unit button is 192×192
		// on a 1920-wide screen.
		ButtonTextureSizer (RetryButton, 128.0f, 128.0f);
		ButtonTextureSizer (Mgames, 106.0f , 106.0f);
		ButtonTextureSizer (Home, 106.0f, 106.0f );

		AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelFail,AdsManager.Instance.levelFailAdDelay,0);
		EntryAnimation();
	}

	void	ButtonTextureSizer(GUITexture guiTexture , float textureWidth , float textureHeight)
	{
		guiTexture.pixelInset = new Rect (0.0f, 0.0f, Screen.width * (textureWidth / buildTexPageWidth), ((Screen.width * (textureHeight / buildTexPageWidth))));
	}

	/// <summary>
	/// Board and title fade in at 0.5 s, then Home, Retry and More Games slide in at 0.9 s, 1.0 s
	/// and 1.1 s.
	/// </summary>
	void EntryAnimation()
	{
		delay = 0.5f;
		iTween.FadeTo(Board.gameObject , iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear ));
		iTween.FadeTo(Title.gameObject , iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear ));

		delay += 0.4f;
		iTween.MoveTo(Home.gameObject , iTween.Hash("position", new Vector3(0.26f,0.29f,1f),"time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
		delay += 0.1f;
		iTween.MoveTo(RetryButton.gameObject , iTween.Hash("position", new Vector3(0.42f, 0.41f, 1f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack ));
		delay += 0.1f;
		iTween.MoveTo(Mgames.gameObject , iTween.Hash("position", new Vector3(0.66f, 0.29f, 1f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack ));
	}

	void	callLFad()
	{
		Debug.Log("callLFad");
	}

	void Update () 
	{
		transform.position = Vector3.Lerp(transform.position, cameraRef01.position, Time.deltaTime * 3);
		InputActions();
	}

	/// <summary>
	/// Pops the button to 0.02 scale and then, after 0.05 s, back to 0 on x and y. The z scale is
	/// copied from this object.
	/// </summary>
	void OnButtonClick(GameObject btnEffect) 
	{
		iTween.ScaleTo( btnEffect, iTween.Hash("scale" , new Vector3(0.02f, 0.02f, transform.localScale.z),"time", 0.1f, "easetype", iTween.EaseType.easeOutBack ));
		iTween.ScaleTo( btnEffect, iTween.Hash("scale", new Vector3(0, 0, transform.localScale.z), "time", 0.1f, "delay", 0.05f, "easetype", iTween.EaseType.linear ));
	}

	IEnumerator		RequestToLoad(string levelName)
	{
		// Waits 0.3 s so the click effect is seen before the new scene loads.
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel(levelName);
	}

	void InputActions()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// Retry loads SharkSelection without writing the Level key, so the stored level stays
			// as it was.
			if (RetryButton.GetScreenRect().Contains(Input.mousePosition)) 
			{
				OnButtonClick(RetryButton.gameObject);
				StartCoroutine(RequestToLoad("SharkSelection"));
			}

			if (Home.GetScreenRect().Contains(Input.mousePosition)) 
			{
				OnButtonClick(Home.gameObject);
				StartCoroutine(RequestToLoad("MenuPage"));
			}

			if (Mgames.GetScreenRect().Contains(Input.mousePosition)) 
			{
				OnButtonClick(Mgames.gameObject);
				AdsManager.Instance.ShowMoreGames();
			}

		}
	}

	void	GuiTextureSizer(GUITexture guiTexture , float textureWidth , float textureHeight)
	{
		guiTexture.pixelInset = new Rect (0.0f, 0.0f, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight / buildTexPageHeight));
	}
}
