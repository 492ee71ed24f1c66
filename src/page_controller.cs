/// <summary>
/// Whether the activity's feature view is showing.
/// </summary>
public class page_controller {
	public static bool feature = false;
}
