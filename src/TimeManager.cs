/*
 * Holds a static flag for a failed level, which ResetTimer sets back to false.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour {

	public static bool LevelFailed = false;

	public static void ResetTimer()
	{
		LevelFailed = false;
	}
}
