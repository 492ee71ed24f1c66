/// <summary>
/// Whether the camera follows the board from behind.
/// </summary>
public class myCamera {
	public static bool follow_behind = true;
}
