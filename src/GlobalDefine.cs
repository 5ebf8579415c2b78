using UnityEngine;

public class GlobalDefine {

	// The layout's own resolution.
	private const float layoutWidth = 480.0f;
	private const float layoutHeight = 320.0f;

	public static Vector2 screenScale {
		get { return new Vector2(Screen.width / layoutWidth, Screen.height / layoutHeight); }
	}
}
