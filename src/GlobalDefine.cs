using UnityEngine;

/// <summary>
/// Scale from the reference pixels of the screen layout to the real screen.
/// </summary>
public class GlobalDefine {
	public static Vector2 screenScale = new Vector2(1, 1);
}
