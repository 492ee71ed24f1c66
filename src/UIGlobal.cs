/// <summary>
/// The player's chosen park and board, and the page the menu opens on.
/// </summary>
public class UIGlobal {
	/// <summary>
	/// Boards are numbered 0..18, as Global.skateLockRank lists them.
	/// </summary>
	public const int skates_size = 19;
	public static int park_no = 0;
	public static int skate_no = 0;
	public static int last_skate_no = 0;
	public static int lastlast_skate_no = 0;
	public static int page = 1;
	
	public static void setPage(int no) {
		page = no;
	}
}
