using UnityEngine;

/// <summary>
/// Holds the four tasks of the level: their targets, set in the scene, the counts reached so far
/// and whether each is done ("1") or not ("0").
/// </summary>
public class TaskHandler : MonoBehaviour {

	public string[] TASK = {"0", "0", "0", "0"};
	public int mFrist, mSecond, mThird, mFourth;
	public int mtFrist, mtSecond, mtThird, mtFourth;
	static TaskHandler _instance = null;
	public static TaskHandler Instance {
		get {
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(TaskHandler)) as TaskHandler;
			}
			return _instance;
		}
	}

	public void resetTask()
	{
		for(int i = 0; i < TASK.Length; i++)
		{
			TASK[i] = "0";
		}
		mtFrist = 0;
		mtSecond = 0;
		mtThird = 0;
		mtFourth = 0;
	}
}
