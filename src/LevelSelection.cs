using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelSelection : MonoBehaviour 
{
    [SerializeField] GUITexture NextButton;
    [SerializeField] GUITexture PrevButton;
    [SerializeField] GUITexture Continue;
    [SerializeField] GUITexture HiddenSelector; // its just and star selection
    [SerializeField] GUITexture Title;
    [SerializeField] GUITexture Back;
    [SerializeField] GUITexture UnlockAllLevel;

    int CurrentIndex = 0; // first level
    public Transform CamPos; //cam position 

    Color FadeColor;
    public GUITexture LevelLock; // its a level selection level lock 

    public Transform[] L = new Transform[15]; // its for the level selection end
    float buildTexPageWidth = 1280.0f;
    float buildTexPageHeight = 800.0f;

    void Start() // its Start function
    {
        GPlusButtonHandler.Instance.Hide();

        // When all 15 levels are unlocked, the unlock-all button is hidden. Its click is also
        // gated on activeInHierarchy.
        if (PlayerPrefs.GetInt("LevelsUnlocked") >= 15)
        {
            UnlockAllLevel.gameObject.SetActive(false);
        }

        // The picker opens on the highest unlocked level. Update clamps it into the range 1 to 15.
        CurrentIndex = PlayerPrefs.GetInt("LevelsUnlocked");
        GuiTextureSizer(PrevButton, 100.0f, 98.0f); // previous button calling
        GuiTextureSizer(NextButton, 100.0f, 98.0f); // next button calling
        GuiTextureSizer(Continue, 381.0f, 82.0f); // continue button calling
        GuiTextureSizer(LevelLock, 112, 135.8f); // this is for level lock
        GuiTextureSizer(HiddenSelector, 800.0f, 512.0f);
        GuiTextureSizer(Back, 94.0f, 94.0f); // back button calling
        GuiTextureSizer(Title, 489.0f, 87.0f); // title calling
        GuiTextureSizer(UnlockAllLevel, 262.0f, 72.0f);
        FadeColor = Continue.color;

        // A counter of how many times the picker has opened is stored and incremented.
        // RequestToBuyAllLevel stops saving it once all levels are unlocked.
        lSelectionIndex = PlayerPrefs.GetInt("lSelectionIndex");
        lSelectionIndex++;
        RequestToBuyAllLevel(lSelectionIndex);
    }

    int lSelectionIndex;


    void RequestToBuyAllLevel(int _lSelectionIndex)
    {
        if (PlayerPrefs.GetInt("LevelsUnlocked") >= 15)
        {
            return;
        }
        PlayerPrefs.SetInt("lSelectionIndex", _lSelectionIndex);

        if ((_lSelectionIndex) % 4 == 0)
        {
        }
    }

    void Update()
    {
        // Input and camera movement pause while the loading page is showing. The null check covers
        // scenes without a GameHandler.
        if (GameHandler.Instance && GameHandler.Instance.isLoadingPageEnable)
        {
            return;
        }

        // Input runs before the clamp, so a Next or Prev press past the ends is pulled back into 1
        // to 15 within the same frame. This keeps L[CurrentIndex - 1] in range.
        InputActions();
        if (CurrentIndex > 15) CurrentIndex = 15; //curreentIndex is limit 15 level
        if (CurrentIndex <= 0) CurrentIndex = 1; // its a zero level

        if (CurrentIndex == 15)
        {
            NextButton.enabled = false;
        }
        else
        {
            NextButton.enabled = true; //is next level
        }

        if (CurrentIndex == 1) // is previos button
        {
            PrevButton.enabled = false;
        }
        else
        {
            PrevButton.enabled = true;
        }
        // Locked levels show the lock and dim Continue to alpha 0.2. Unlocked levels use 0.5.
        if (CurrentIndex <= PlayerPrefs.GetInt("LevelsUnlocked")) // its show a is level lock 
        {
            LevelLock.enabled = false;
            FadeColor.a = 0.5f;
            Continue.color = FadeColor;
        }
        else
        {
            LevelLock.enabled = true;
            FadeColor.a = 0.2f;
            Continue.color = FadeColor;
        }
        // L holds one point per level, so index 1 maps to L[0]. The array must have 15 entries.
        transform.position = Vector3.Lerp(transform.position, L[CurrentIndex - 1].position, 5 * Time.deltaTime);
    }

    void OnButtonClick(GameObject btnEffect)
    {
        iTween.ScaleTo(btnEffect, iTween.Hash("scale", new Vector3(0.02f, 0.02f, transform.localScale.z), "time", 0.1f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(btnEffect, iTween.Hash("scale", new Vector3(0, 0, transform.localScale.z), "time", 0.1f, "delay", 0.05f, "easetype", iTween.EaseType.linear));
    }
    IEnumerator RequestToLoad(string levelName) // levelname is a loading screen enter
    {
        yield return new WaitForSeconds(0.3f);
        Application.LoadLevel(levelName);
    }

    void InputActions() //is a inputAction for button to click 
    {
        if (Input.GetMouseButtonDown(0)) //getMouseButtonDown is a input method for click
        {
            if (NextButton.GetScreenRect().Contains(Input.mousePosition))
            {
                CurrentIndex = CurrentIndex + 1;
                OnButtonClick(NextButton.gameObject);
            }
            if (PrevButton.GetScreenRect().Contains(Input.mousePosition))
            {
                CurrentIndex = CurrentIndex - 1;
                OnButtonClick(PrevButton.gameObject);
            }

            // A level starts only when it is unlocked. Level and loadLevelName are saved before
            // the delayed load of the Loading scene.
            if (HiddenSelector.GetScreenRect().Contains(Input.mousePosition) && CurrentIndex <= PlayerPrefs.GetInt("LevelsUnlocked"))
            {
                PlayerPrefs.SetInt("Level", CurrentIndex); // level lock condition 
                if (GameHandler.Instance) GameHandler.Instance.loadLevelName = "Level" + CurrentIndex.ToString();
                LoadingPage.intoGame = true; // loading page is a true don`t show a level selection 
                StartCoroutine(RequestToLoad("Loading")); //next load a gameplay page
            }

            if (Back.GetScreenRect().Contains(Input.mousePosition)) //back button click
            {
                OnButtonClick(Back.gameObject);
                StartCoroutine(RequestToLoad("SharkSelection"));
            }

            if (UnlockAllLevel.GetScreenRect().Contains(Input.mousePosition) && UnlockAllLevel.gameObject.activeInHierarchy)
            {
				Debug.Log("Unlock Level");
            }
        }
    }

    void GuiTextureSizer(GUITexture guiTexture, float textureWidth, float textureHeight)
    {
        guiTexture.pixelInset = new Rect(0.0f, 0.0f, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight / buildTexPageHeight));
    }
}
