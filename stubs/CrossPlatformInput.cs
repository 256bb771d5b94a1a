// Stand-in for the cross-platform input plug-in: hands the axes on to the engine's Input.
using UnityEngine;

public static class CrossPlatformInput {
	public static float GetAxis(string name) {
		return Input.GetAxis(name);
	}
}
