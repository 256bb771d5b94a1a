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
			Application.LoadLevel(GameHandler.Instance.loadLevelName);
		}
		else
		{
			Application.LoadLevel("LevelSelection");
		}
	}
}
