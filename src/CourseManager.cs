/// <summary>
/// The step the course has reached.
/// </summary>
public class CourseManager {
	public static int step = 0;
}
