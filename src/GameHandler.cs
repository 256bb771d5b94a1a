/*
 * Keeps a single GameHandler alive across scene loads and seeds first-run PlayerPrefs. Awake
 * destroys any later copy and marks the first one DontDestroyOnLoad, while Instance falls back to
 * searching the scene. Start first wipes all PlayerPrefs when running in the editor with
 * isResetDataBase set. It then writes the defaults once, guarded by the "IsPlayerPref" flag, and
 * moves "Playtime" from 1 to 2 on the next launch.
 */
using UnityEngine;

public class GameHandler : MonoBehaviour {
	
	public bool isResetDataBase = false;
	public bool isLoadingPageEnable = false;
	public string loadLevelName = string.Empty;   
	public int tCount = 0;
	static GameHandler _instance = null; 
	public static GameHandler Instance { 
		get { 
			if(_instance == null)
			{ 
				_instance = FindObjectOfType(typeof(GameHandler)) as GameHandler; 
			} return _instance; 
		} 
	}
	
	public void Awake() {
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
            return;
        } 
        else
        {
            DontDestroyOnLoad(this.gameObject);
            _instance = this;
        }
	}
	void Start () {
		if(Application.isEditor  && isResetDataBase)
		{
            PlayerPrefs.DeleteAll();
        }
        SetToPlayerPref();
        GetFromPlayerPref();
		SetToInitialValue();
	}
	void SetToPlayerPref()
	{
		// Trace: the first launch sets Playtime 1 and IsPlayerPref 1 below; on the next launch
		// this test passes and Playtime becomes 2, after which this method leaves it unchanged.
		if(PlayerPrefs.GetInt ("Playtime")==1 && PlayerPrefs.GetInt ("IsPlayerPref")==1)
		{
			PlayerPrefs.SetInt ("Playtime",2);
		}
		// GetInt returns 0 for a missing key, so this block runs on a fresh install or after
		// DeleteAll.
		if(PlayerPrefs.GetInt ("IsPlayerPref")==0)
		{
			PlayerPrefs.SetInt ("LevelsUnlocked",1);
			PlayerPrefs.SetInt ("UnderWater_Highscore",0);
			PlayerPrefs.SetInt ("UnderWaterTutorial",0);
			PlayerPrefs.SetInt ("Playtime",1);
			PlayerPrefs.SetInt ("Watchvideo2",3);
			PlayerPrefs.SetInt ("Watchvideo3",5);
			PlayerPrefs.SetInt ("Watchvideo4",7);
			PlayerPrefs.SetInt ("Watchvideo5",10);
			PlayerPrefs.SetInt("IsPlayerPref",1);
		}
	}
	void GetFromPlayerPref()
	{

	}
	void SetToInitialValue()
	{
	
	}
}
