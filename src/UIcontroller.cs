/// <summary>
/// Set when a daily task has been completed.
/// </summary>
public class UIcontroller {
	public static bool daily = false;
}
