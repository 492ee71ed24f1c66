/*
 * Turns one typed line into one action of the run. The line is split into words and the first word
 * picks what happens: a saved pref is set, a message is sent to a named scene object as the
 * activity or the physics would send it, a rule of Global is called, frames are run, the single
 * touch or the board's motion is faked, or state is printed. "touch", "release" and Frames share
 * Input.touches: a touch is Began for one frame, then Stationary, and after "release" it is Ended
 * for one frame and then cleared. A missing or unparsable argument throws, and Program prints that
 * as a failed line.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's side of a run: typed commands become the device's touches and contacts, the
/// activity's callbacks, calls of the game's public rules, and frames of the engine stand-in.
/// </summary>
public static class Commands
{
	public static void Run(string line, TextWriter output)
	{
		// RemoveEmptyEntries keeps repeated spaces from making empty words, so a blank line gives
		// no words and does nothing.
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
			return;
		switch (a[0])
		{
			case "pref": PlayerPrefs.SetInt(a[1], int.Parse(a[2])); PlayerPrefs.Save(); break;
			case "start": Application.LoadLevel(Levels.first); Frames(2); break; // the level is in after the first frame, its Starts run in the second
			case "servertime": GameObject.Find("GameController").SendMessage("onServerTimeRecived", a[1]); break;
			// Without an argument the message still goes out, carrying an empty string.
			case "fullscreen": GameObject.Find("GameController").SendMessage("onFullScreenTaskBegined", a.Length > 1 ? a[1] : ""); break;
			case "store": if (a[1] == "open") BillingManager.instance.createBilling(); else BillingManager.instance.closeBilling(); break;
			case "buy": BillingManager.instance.callBilling(int.Parse(a[1])); break;
			// Any word other than "add" spends, so "gold x 5" spends 5.
			case "gold": if (a[1] == "add") Global.addGold(int.Parse(a[2])); else Global.spendGold(int.Parse(a[2])); break;
			case "park": Global.addNewPark(int.Parse(a[1])); break;
			case "board": Global.addNewSkate(int.Parse(a[1])); break;
			case "title": Global.addTitile(int.Parse(a[1])); break;
			case "reward": Global.rewardTitle(int.Parse(a[1])); break;
			case "load": Global.LoadLevel(a[1]); break;
			case "frames": Frames(int.Parse(a[1])); break;
			// Only one finger is modelled: a new touch replaces whatever touch was there and
			// starts in the Began phase.
			case "touch": Input.touches = new Touch[] { new Touch { position = new Vector2(float.Parse(a[1]), float.Parse(a[2])), phase = TouchPhase.Began } }; break;
			case "release": Input.touches[0].phase = TouchPhase.Ended; break;
			case "move": Move(a); break;
			// For example, "wheel 1 enter wood" sends OnCollisionEnter to wheel1 with a Collision
			// on the object named wood, which sets collision_check.w1 and the surface flags;
			// "exit" or any other word sends OnCollisionExit. Find returns active objects only.
			case "wheel": GameObject.Find("wheel" + a[1]).SendMessage(a[2] == "enter" ? "OnCollisionEnter" : "OnCollisionExit", new Collision(GameObject.Find(a[3]))); break;
			// The phase word is capitalised, so "trigger enter container" calls OnTriggerEnter on
			// container and "trigger exit container" calls OnTriggerExit, each with the board's
			// collider.
			case "trigger": GameObject.Find(a[2]).SendMessage("OnTrigger" + char.ToUpper(a[1][0]) + a[1].Substring(1), BoardManager.skate.collider); break;
			case "status": Status(output); break;
			// Stages are typed from 1 but the mission arrays start at 0, so "missions 1" reads
			// index 0.
			case "missions": Missions(int.Parse(a[1]) - 1, output); break;
			default: output.WriteLine("unknown command: " + a[0]); break;
		}
	}

	/// <summary>Runs frames; a touch that began is held from the next frame, one that ended is lifted.</summary>
	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Application.RunFrame();
			// The phase is changed only after RunFrame, so the scripts see Began in exactly one
			// frame and Ended in exactly one frame before the touch is removed.
			if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended)
				Input.touches = new Touch[0];
			else if (Input.touchCount > 0)
				Input.touches[0].phase = TouchPhase.Stationary;
		}
	}

	/// <summary>move X Y Z [VX VY VZ]: places the board and gives it and its wheels that velocity.</summary>
	private static void Move(string[] a)
	{
		// Every word is converted, the command name too (it becomes 0), so n[i] lines up with
		// a[i]; a word that is not a number also gives 0. "move 1 2 3" gives n = {0, 1, 2, 3}.
		float[] n = Array.ConvertAll(a, s => float.TryParse(s, out float f) ? f : 0);
		BoardManager.skate.transform.position = new Vector3(n[1], n[2], n[3]);
		// A velocity is used only when all three of its words are there, that is seven words in
		// all; otherwise the board is stopped.
		Vector3 velocity = a.Length > 6 ? new Vector3(n[4], n[5], n[6]) : Vector3.zero;
		BoardManager.skate.rigidbody.velocity = velocity;
		// The wheels are separate rigidbodies, so they get the same velocity to travel with the
		// deck.
		GameObject.Find("wheel1").rigidbody.velocity = velocity;
		GameObject.Find("wheel2").rigidbody.velocity = velocity;
	}

	/// <summary>missions N: stage N's missions, each with its target count, as they stand after start.</summary>
	private static void Missions(int stage, TextWriter o)
	{
		// Entry i of line and entry i of level are printed together; the loop's length comes from
		// level.
		for (int i = 0; i < mission_name.level[stage].Length; i++)
			o.WriteLine(mission_name.line[stage][i] + ": " + mission_name.level[stage][i]);
	}

	private static void Status(TextWriter o)
	{
		// Null until GameController has reached the activity, and then the activity's fields and
		// calls are left out.
		AndroidJavaObject activity = GameController.currentActivity;
		o.WriteLine("level: " + Application.loadedLevelName + ", page " + UIGlobal.page + ", load time " + loading.time);
		o.WriteLine("coins: " + Global.gold + (activity == null ? "" : ", activity " + activity.gem + ", store " + (activity.storeOpen ? "open" : "closed")));
		o.WriteLine("rank: level " + Global.level + ", exp " + Global.exp + ", missions done " + Global.mission_done + ", passed " + string.Join(",", Global.missions_passed));
		o.WriteLine("owned: parks " + Global.park_gotten + ", boards " + Global.skate_gotten + " (" + Global.getSkateCount() + "), titles " + Global.titles + ", rewards " + Global.titleRewards + ", unseen " + Global.achieve_unsee);
		o.WriteLine("streak: " + Global.days + ", done " + Global.done + ", lucky " + Global.luckyday + ", timeleft " + Global.timeleft);
		o.WriteLine("chosen: park " + UIGlobal.park_no + ", board " + UIGlobal.skate_no + ", course " + CourseGlobal.course);
		// The board's lines are printed only while an active object named skateboard is in the
		// scene.
		if (GameObject.Find("skateboard") != null)
		{
			o.WriteLine("board: type " + BoardManager.boardtype + ", at " + BoardManager.skate.transform.position + ", velocity " + BoardManager.skate.rigidbody.velocity + ", facing " + BoardManager.skate.transform.forward + ", texture " + BoardManager.skate.renderer.material.mainTexture.name);
			// When no coin is live, a dash stands for its facing.
			o.WriteLine("spin: wheel facing " + BoardManager.qianlun1.forward + ", coin facing " + (mark.live == null ? "-" : mark.live.transform.forward + "") + ", shine up " + GameObject.Find("shine").transform.up);
		}
		o.WriteLine("camera: follow_behind " + myCamera.follow_behind + ", rewinding " + playback.playbacking);
		o.WriteLine("wheels: w1 " + collision_check.w1 + ", w2 " + collision_check.w2 + ", air " + collision_check.air + ", wood " + material_check_wheel1.wood + "/" + material_check_wheel2.wood + ", grass " + material_check_wheel1.grass);
		o.WriteLine("sound: " + (AudioSource.lastPlayed == null ? "-" : AudioSource.lastPlayed.name));
		// The pointer's position is printed only while scan exists, is active and its texture is
		// enabled; otherwise it reads "hidden".
		o.WriteLine("coins collected: " + Global.current_mark_count + ", live mark " + (mark.live != null && mark.live.active ? mark.live.name : "-") + ", pointer " + (scan.instance != null && scan.instance.gameObject.active && scan.instance.guiTexture.enabled ? scan.instance.guiTexture.pixelInset.x + "," + scan.instance.guiTexture.pixelInset.y : "hidden"));
		o.WriteLine("props: container " + container_check.on + ", siderosphere " + siderosphere.cross + ", waypoints " + string.Join(",", waypoint.pass));
		o.WriteLine("daily task 16: phase " + DTGlobal.dt_phases[16] + ", completed " + UIcontroller.daily);
		if (activity != null)
			o.WriteLine("activity calls: " + string.Join(" ", activity.calls));
	}
}
