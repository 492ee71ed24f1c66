/*
 * Creates the lasting link to the Android activity at startup and loads saved progress into
 * Global. Awake keeps only the first instance. That instance fetches the activity and reads the
 * gem count, then switches on the billing object and starts a countdown. It then picks the opening
 * page and reads every saved counter from PlayerPrefs. BillingManager and Global make their
 * activity calls through the static currentActivity, so those calls need MyOnCreate to have run
 * first. onFullScreenTaskBegined resets loading.time. onServerTimeRecived turns a server day
 * number into a daily streak once per run.
 */
using UnityEngine;
using System;

public class GameController : MonoBehaviour
{
	static private GameController instance = null;
	public static AndroidJavaClass jc;
	public static AndroidJavaObject currentActivity;
	/// <summary>
	/// Scene object that MyOnCreate switches on only after currentActivity has been set.
	/// </summary>
	public GameObject billingManager;
	
	
	void Awake() 
	{
		if (instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			instance = this;
			DontDestroyOnLoad(this);
			MyOnCreate();
		}
	}

    void OnDestroy()
    {
        if (this == instance)
            instance = null;
    }
	
	/// <summary>
	/// Runs once a second from InvokeRepeating and saves Global.timeleft whenever it reaches a
	/// multiple of 60; starting from 121, the ticks save 120, 60 and 0. Below zero it stores -1 and
	/// cancels itself.
	/// </summary>
	void timePass() {
		if (Global.timeleft >= 0) {
			Global.timeleft -= 1;

			if (Global.timeleft % 60	 == 0) {
				PlayerPrefs.SetInt("timeLeft",Global.timeleft);
				PlayerPrefs.Save();
			}
		} else {
			PlayerPrefs.SetInt("timeLeft",-1);
			PlayerPrefs.Save();
			CancelInvoke("timePass");
		}	
	}
	
	private void MyOnCreate()
	{
		// Gets the running activity through the static currentActivity field of UnityPlayer; all
		// later Call uses in these files go through this object.
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		// The starting gold comes from the activity's getGem, not from the scoin key that Global
		// writes.
		Global.gold = currentActivity.Call<int>("getGem");
		
		billingManager.active = true;
		mission_name.format();
		
		// A buy key turns the countdown off outright. Otherwise the remaining time is startTime
		// plus 172800 minus the seconds elapsed since a fixed reference moment; startTime 1000
		// with 1500 seconds elapsed gives 172300.
		if (PlayerPrefs.HasKey("buy"))
			Global.timeleft = -1;
		else{
			if (PlayerPrefs.HasKey("startTime")) {
				TimeSpan ts = System.DateTime.Now - DateTime.Parse("2015-4-24");
				Global.timeleft = PlayerPrefs.GetInt("startTime") + 172800 - (int)ts.TotalSeconds;
			} else {
				Global.timeleft = -1;
			}
			// A computed time above the last saved timeLeft is replaced by -1, so the remaining
			// time can only shrink between runs. Otherwise the timer starts; with a negative
			// timeleft, its first tick writes -1 and stops.
			if (PlayerPrefs.HasKey("timeLeft") && Global.timeleft > PlayerPrefs.GetInt("timeLeft")) {
				Global.timeleft = -1;
			} else {
				InvokeRepeating("timePass",0,1);
			}
		}

		// A nonzero Global.days, set by onServerTimeRecived if that has already run, selects page
		// 7; otherwise page 1 opens.
		if (Global.days != 0) {
			UIGlobal.setPage(7);
		} else {
			UIGlobal.setPage(1);
		}
		actionCount();
	}

	private void actionCount() {
		// Counts completed missions for scenes 1 to 8 and missions 1 to 20, adding to whatever
		// missions_passed already holds; slot 0 is never filled.
		for (int i = 1; i <= 8; i++) {
			for (int j = 1; j <= 20; j++) {
				if (PlayerPrefs.HasKey("mission_" + i + "_" + j) && PlayerPrefs.GetInt("mission_" + i + "_" + j) == 1)
					Global.missions_passed[i]++;
			}
		}
		if (PlayerPrefs.HasKey("mission_done")) {
			Global.mission_done = PlayerPrefs.GetInt("mission_done");
		} else {
			Global.mission_done = 0;
		}
		// initEXP reads mission_done, so it has to follow the read above.
		Global.initEXP();
		if (PlayerPrefs.HasKey("park_gotten")) {
			Global.park_gotten = PlayerPrefs.GetInt("park_gotten");
		} else {
			// With no saved value, parks start with bits 0 and 1 set and skates with bit 0, in the
			// layout that hasPark and hasSkate read.
			Global.park_gotten = 3;
		} // 00000011
		if (PlayerPrefs.HasKey("skate_gotten")) {
			Global.skate_gotten = PlayerPrefs.GetInt("skate_gotten");
		} else {
			Global.skate_gotten = 1; // 00000001
		}
		if (PlayerPrefs.HasKey("title_gotten")) {
			Global.titles = PlayerPrefs.GetInt("title_gotten");
		} else {
			Global.titles = 0;
		}
		if (PlayerPrefs.HasKey("titleRewards")) {
			Global.titleRewards = PlayerPrefs.GetInt("titleRewards");
		} else {
			Global.titleRewards = 0;
		}
		if (PlayerPrefs.HasKey("total_pts")) {
			Global.total_pts = PlayerPrefs.GetInt("total_pts");
		} else {
			Global.total_pts = 0;
		}
		if (PlayerPrefs.HasKey("nice_combo")) {
			Global.nice_combo = PlayerPrefs.GetInt("nice_combo");
		} else {
			Global.nice_combo = 0;
		}
		if (PlayerPrefs.HasKey("total_fly")) {
			Global.total_fly = PlayerPrefs.GetInt("total_fly");
		} else {
			Global.total_fly = 0;
		}
		if (PlayerPrefs.HasKey("grind_inch")) {
			Global.grind_inch = PlayerPrefs.GetInt("grind_inch");
		} else {
			Global.grind_inch = 0;
		}
		if (PlayerPrefs.HasKey("achieve_unsee")) {
			Global.achieve_unsee = PlayerPrefs.GetInt("achieve_unsee");
		} else {
			Global.achieve_unsee = 0;
		}
		if (!PlayerPrefs.HasKey("havePaused")) {
			Global.neverPause = true;
		} else {
			Global.neverPause = false;
		}
		// A stored course key turns the course off and its absence turns it on; course_no is reset
		// to 0 in both cases.
		if (PlayerPrefs.HasKey("course")) {
			CourseGlobal.course_no = 0;
			CourseGlobal.course = false;
		} else {
			CourseGlobal.course_no = 0;
			CourseGlobal.course = true;
		}
		// Settings without a stored key keep their current values.
		if (PlayerPrefs.HasKey("music_setting")) {
			Global.music = (PlayerPrefs.GetInt("music_setting") == 1);
		}
		if (PlayerPrefs.HasKey("mfx_setting")) {
			Global.mfx = (PlayerPrefs.GetInt("mfx_setting") == 1);
		}
		if (PlayerPrefs.HasKey("rate")) {
			Global.rate = PlayerPrefs.GetInt("rate");
		}
		if (PlayerPrefs.HasKey("park_no")) {
			UIGlobal.park_no = PlayerPrefs.GetInt("park_no");
		}
		if (PlayerPrefs.HasKey("skate_no")) {
			UIGlobal.skate_no = PlayerPrefs.GetInt("skate_no");
			// Choosing skate 1 also sets both earlier-skate slots to 2.
			if (UIGlobal.skate_no == 1) {
				UIGlobal.last_skate_no = UIGlobal.lastlast_skate_no = 2;
			}
		}

		currentActivity.Call("flurryLogEvent","openGame");
		if (PlayerPrefs.HasKey("first_time2"))
			Global.firstGame = false;
		else
			Global.firstGame = true;
	}

	public void onFullScreenTaskBegined (string arg)
	{
		// A "1" and any other non-empty argument both reset loading.time to 0; only an empty
		// string leaves it unchanged.
		if (arg == "1") {
			loading.time = 0;
		} else {
			if (arg == String.Empty)
				return;
			
			loading.time = 0;
		}
	}
	
	/// <summary>
	/// Static, so only the first server time of a run is handled, even across instances.
	/// </summary>
	static private bool hasServerTime = false;
	public void onServerTimeRecived (string servertime)
	{
		if (hasServerTime)
				return;
		
		hasServerTime = true;
		info.instance.gameObject.guiText.text = servertime;
		// servertime has to parse as an integer; int.Parse throws on anything else before the
		// streak is computed.
		BillingManager.day = int.Parse(servertime);
		if (PlayerPrefs.HasKey("day")) {
			if (PlayerPrefs.HasKey("days")) {
				// A difference of 1, -365 or -364 from the stored day adds one to the stored
				// streak, and a streak past 9 starts again at 1. A difference of 0 gives 0, and
				// any other gap restarts at 1. For example, stored day 40 with streak 9 and server
				// day 41 gives 10, which resets to 1.
				int days = int.Parse(servertime) - PlayerPrefs.GetInt("day");
				if (days == 1 || days == -365 || days == -364) {
					Global.days = PlayerPrefs.GetInt("days") + 1;
					if (Global.days > 9) {
						Global.days = 1;
					}
				} else if (days == 0) {
					Global.days = 0;
				} else {
					Global.days = 1;
				}
			} else {
				Global.days = 1;
			}
		} else {
			Global.days = 1;
		}
		Global.done = Global.days;
		
		// A new day stores its reward index, the server's day and the streak, and opens the daily
		// dialog. On the same day the stored index is restored and luckyday is set.
		if (Global.done != 0) {
			PlayerPrefs.SetInt("done",Global.done);
			PlayerPrefs.SetInt("day",int.Parse(servertime));
			PlayerPrefs.SetInt("days",Global.days);
			PlayerPrefs.Save();
			DTGlobal.Open_dt();
		} else {
			Global.done = PlayerPrefs.GetInt("done");
			Global.luckyday = true;
		}
		Global.net = true;
	}
	
}
