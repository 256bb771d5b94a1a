using UnityEngine;

/// <summary>
/// The Loading scene: it goes on into the level that was chosen, or back to level selection.
/// </summary>
public class LoadingPage : MonoBehaviour {

	public static bool intoGame = false;

	void Start () {
		if(intoGame)
		{
			intoGame = false;
			// Without a GameHandler the level is taken from the number level selection stored.
			Application.LoadLevel(GameHandler.Instance ? GameHandler.Instance.loadLevelName : "Level" + PlayerPrefs.GetInt("Level"));
		}
		else
		{
			Application.LoadLevel("LevelSelection");
		}
	}
}
