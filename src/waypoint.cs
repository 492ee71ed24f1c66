/*
 * On trigger entry, marks waypoint no as passed and clears that mark 60 seconds after the latest
 * entry. While daily task 16 is in phase 2, per-waypoint static counters that each reach 3 play
 * the completion sound and complete the task.
 */
using UnityEngine;

public class waypoint : MonoBehaviour {
	private string name_after_60s = "after_60s";
	
	/// <summary>
	/// Indexed by no, so no must be 0, 1 or 2.
	/// </summary>
	public static bool[] pass = new bool[3];
	
	public int no;
	
	private static int count0 = 0;
	private static int count1 = 0;
	private static int count2 = 0;
	
	void OnTriggerEnter(Collider collider) {
		pass[no] = true;
		// Cancelling first means each entry restarts the 60-second window instead of adding a
		// second pending reset.
		if(IsInvoking(name_after_60s)){
			CancelInvoke(name_after_60s);
		}
		Invoke(name_after_60s,60f);
		if(DTGlobal.dt_phases[16]==2){
			if(no == 0){
				count0++;
			}else if(no == 1){
				count1++;
			}else if(no == 2){
				count2++;
			}
			// Entries are counted per waypoint, not in order, so three entries at each of the
			// three waypoints in any sequence complete the task.
			if(count0>=3 && count1>=3 && count2>=3){
				MusicPlayer.Play(mission_controller.player.mission,mission_controller.player.re_mission_complete);
				UIcontroller.daily = true;
				DTGlobal.Complete_dt(16);
				
				GameController.currentActivity.Call("flurryLogEvent","completeDailyTask");
			}
		}
	}
	
	void after_60s(){
		pass[no] = false;
	}
}
