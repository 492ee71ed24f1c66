/// <summary>
/// The day's daily tasks, indexed by task number 0..16. Phase 2 means the task is active; a
/// completed task moves on to phase 3.
/// </summary>
public class DTGlobal {
	private const int PHASE_ACTIVE = 2;
	private const int PHASE_DONE = 3;
	public static int[] dt_phases = new int[17];
	
	/// <summary>
	/// Called on a new streak day: every task of the day becomes active.
	/// </summary>
	public static void Open_dt() {
		for (int i = 0; i < dt_phases.Length; i++) {
			dt_phases[i] = PHASE_ACTIVE;
		}
	}
	
	public static void Complete_dt(int no) {
		dt_phases[no] = PHASE_DONE;
	}
}
