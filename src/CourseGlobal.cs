/// <summary>
/// Whether the course is played, and which one.
/// </summary>
public class CourseGlobal {
	public static bool course = false;
	public static int course_no = 0;
}
