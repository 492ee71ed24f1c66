using UnityEngine;

/// <summary>
/// Runs the park's coin mission: shows the coins one at a time and, on the stage's last coin,
/// records its "Collect N coins" mission as passed.
/// </summary>
public class mission_controller : MonoBehaviour {
	private static string name_music_player = "MusicPlayer";
	private static string name_begin = "begin";
	public static int mark_num = 0;
	public static MusicPlayer player;
	
	void Start () {
		player = GameObject.Find(name_music_player).GetComponent<MusicPlayer>();
		mark_num = 0;
		// The first coin waits until every Start has run, because createOne needs scan.instance.
		Invoke(name_begin, 0);
	}
	
	void begin () {
		mark.createOne();
	}
	
	public void response_mark_eaten () {
		Global.current_mark_count++;
		mark_num++;
		if (mark_num < mark.num[Global.sence_no]) {
			mark.createOne();
			return;
		}
		MusicPlayer.Play(player.mission, player.re_mission_complete);
		mark.live.SetActiveRecursively(false);
		
		// The mission is recorded the way GameController.actionCount and Global.isMissionComplete
		// read it; a mission already passed is not counted again.
		int stage = Global.sence_no;
		int mission_no = System.Array.IndexOf(mission_name.level[stage - 1], "Collect " + mark.num[stage] + " coins") + 1;
		if (Global.isMissionComplete(stage, mission_no))
			return;
		PlayerPrefs.SetInt("mission_" + stage + "_" + mission_no, 1);
		Global.mission_done++;
		PlayerPrefs.SetInt("mission_done", Global.mission_done);
		PlayerPrefs.Save();
		Global.missions_passed[stage]++;
		Global.initEXP();
	}
}
