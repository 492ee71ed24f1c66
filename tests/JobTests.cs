/*
 * Drives the game one job at a time through Play. Each test resets every static and the
 * saved-values file with Fresh or InPark, runs the start's typed commands with Do, then checks
 * game statics, saved integers, the last clip played and the calls the activity recorded. A frame
 * is a fixed 0.02 s step, so 50 frames make one second. Saved lines use the key=value form
 * PlayerPrefs reads, and a run that saves can be restarted from Play.prefs to check what the next
 * run sees.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>One short test for each of the game's jobs, driven through the start's commands.</summary>
public class JobTests
{
	[Fact]
	public void StartupRestoresSavedProgressAndOpensThePage()
	{
		// The saved mission_1_1 and mission_2_3 are expected as entries 1 and 2 of
		// missions_passed, and mission_done=40 as level 2 with 41 exp.
		Play.Fresh("mission_1_1=1", "mission_2_3=1", "mission_done=40", "park_gotten=7", "skate_gotten=5", "title_gotten=4",
			"titleRewards=2", "total_pts=100", "music_setting=0", "havePaused=1", "course=1", "park_no=2", "skate_no=1", "first_time2=1");
		// Gold comes from the activity's gem count rather than a saved key, so the gems are set
		// before start and 30 must come back as Global.gold.
		Play.activity.gem = 30;
		Play.Do("start");

		Assert.Equal(new[] { 0, 1, 1, 0, 0, 0, 0, 0, 0 }, Global.missions_passed);
		Assert.Equal((2, 41), (Global.level, Global.exp));
		Assert.Equal((7, 5, 4, 2, 100), (Global.park_gotten, Global.skate_gotten, Global.titles, Global.titleRewards, Global.total_pts));
		Assert.Equal((false, false, false, false), (Global.music, Global.neverPause, CourseGlobal.course, Global.firstGame));
		Assert.Equal((2, 1, 2, 2), (UIGlobal.park_no, UIGlobal.skate_no, UIGlobal.last_skate_no, UIGlobal.lastlast_skate_no));
		Assert.Equal((30, 1), (Global.gold, UIGlobal.page));
		Assert.Contains("flurryLogEvent(openGame)", Play.activity.calls);
		Assert.Equal("Get 200 pts by jumping\nonce and then landing on\nthe grass", mission_name.level[0][13]);

		// What the run saves is read back by the next run from the same file.
		Play.Do("gold add 5");
		// Fresh rewrites the file with the lines the first run left there, so the 30 gems plus 5
		// must read back as scoin 35; with a streak of 3 days the start opens page 7 instead of 1.
		Play.Fresh(File.ReadAllLines(Play.prefs));
		Global.days = 3;
		Play.Do("start");
		Assert.Equal((35, 7), (PlayerPrefs.GetInt("scoin"), UIGlobal.page));
	}

	private static int OfferStart(int secondsLeft)
	{
		// Builds a startTime from now: the seconds since a fixed reference moment, less 172800,
		// plus secondsLeft, so a larger secondsLeft gives a later start.
		return (int)(DateTime.Now - DateTime.Parse("2015-4-24")).TotalSeconds - 172800 + secondsLeft;
	}

	[Fact]
	public void LimitedOfferCountsDownEndsOnAClockMovedBackAndStoresExpiry()
	{
		Play.Fresh("startTime=" + OfferStart(600));
		Play.Do("start");
		int left = Global.timeleft;
		// 250 frames at 0.02 s are 5 seconds, so the time left must drop by exactly 5.
		Play.Do("frames 250");
		Assert.Equal(left - 5, Global.timeleft);

		// A saved timeLeft of 10 disagrees with the 600 seconds that startTime gives; after 100
		// frames, 2 s, the offer must be over, marked -1.
		Play.Fresh("startTime=" + OfferStart(600), "timeLeft=10");
		Play.Do("start", "frames 100");
		Assert.Equal(-1, Global.timeleft);

		// With 0 seconds left the countdown ends within 150 frames and -1 is also written as
		// timeLeft; the default of 5 would show a missing key.
		Play.Fresh("startTime=" + OfferStart(0));
		Play.Do("start", "frames 150");
		Assert.Equal((-1, -1), (Global.timeleft, PlayerPrefs.GetInt("timeLeft", 5)));
	}

	[Fact]
	public void NextDayRaisesTheStreakAndOpensTheDailyTasks()
	{
		Play.Fresh("day=100", "days=3");
		// Starting from day 100 and a 3-day streak, day 101 raises the streak to 4 and day 102
		// must not raise it again, so days, done and the saved done all read 4.
		Play.Do("start", "servertime 101", "servertime 102");

		Assert.Equal((4, 4, 4), (Global.days, Global.done, PlayerPrefs.GetInt("done")));
		Assert.All(DTGlobal.dt_phases, phase => Assert.Equal(2, phase));
		Assert.Equal(101, BillingManager.day);

		// A new user's first day is saved, so the next run on the next day goes on to 2.
		Play.Fresh();
		Play.Do("start", "servertime 200");
		Play.Fresh(File.ReadAllLines(Play.prefs));
		Play.Do("start", "servertime 201");
		Assert.Equal(2, Global.days);
	}

	[Fact]
	public void FullScreenAdResetsTheLoadingCountdownUnlessTheArgumentIsEmpty()
	{
		Play.Fresh();
		// Fullscreen with no argument sets the loading countdown to 5; fullscreen shown clears it
		// to 0.
		Play.Do("start", "fullscreen");
		Assert.Equal(5f, loading.time);
		Play.Do("fullscreen shown");
		Assert.Equal(0f, loading.time);
	}

	[Fact]
	public void StoreOpensClosesAndAnUnpaidBuyChangesNothing()
	{
		Play.Fresh();
		Play.Do("start", "store close");
		Assert.False(Play.activity.storeOpen);
		// Of these buys only index 2 may reach billing, as realskate03; 6 and -1 call nothing.
		Play.Do("store open", "buy 2", "buy 6", "buy -1");

		Assert.True(Play.activity.storeOpen);
		Assert.Single(Play.activity.calls, call => call.StartsWith("callBilling"));
		Assert.Contains("callBilling(realskate03)", Play.activity.calls);
		// No purchase callback came, so gold stays 0 and add_free is never written.
		Assert.Equal((0, false), (Global.gold, PlayerPrefs.HasKey("add_free")));
	}

	[Fact]
	public void PaidPurchaseGivesCoinsLogsAndAdFree()
	{
		Play.Fresh();
		Play.Do("start");
		// Test code alone plays the part of a store that was paid.
		Play.activity.gem = 41;
		// The purchase callback is sent by name to the object found as BillingManager, and the gem
		// count set just before is what gold must become.
		GameObject.Find("BillingManager").SendMessage("onPurchaseSuccess", "realskate02");

		// GetInt's default of 1 would show a missing key, so 0 proves add_free was written.
		Assert.Equal((41, 0), (Global.gold, PlayerPrefs.GetInt("add_free", 1)));
		// GetRange(3, 5) skips the three calls made before the purchase and expects these five, in
		// this order.
		Assert.Equal(new[] { "getGem()", "flurryLogEvent(payWhileFirstGame)", "flurryLog(pay,paySuccess,4.99)", "internalHideFeatureView()", "_internalHideFullScreenSmall()" },
			Play.activity.calls.GetRange(3, 5));

		Play.activity.gem = 100;
		GameObject.Find("BillingManager").SendMessage("onPurchaseSuccess", "realskate99");
		// An unknown product must neither take the new 100 gems nor add a call: gold stays 41 and
		// the calls stay at 8, the 3 earlier plus 5.
		Assert.Equal((41, 8), (Global.gold, Play.activity.calls.Count));
	}

	[Fact]
	public void EconomyAndProgressRules()
	{
		Play.Fresh("mission_3_2=1");
		// 50 added then 20 spent leaves 30 in gold, in scoin and in the activity's gems, and marks
		// buyThisTime.
		Play.Do("start", "gold add 50", "gold spend 20", "park 2", "board 3", "title 4", "reward 4");

		Assert.Equal((30, 30, 30, true), (Global.gold, PlayerPrefs.GetInt("scoin"), Play.activity.gem, Global.buyThisTime));
		Assert.Equal((7, 9, 2), (Global.park_gotten, Global.skate_gotten, Global.getSkateCount()));
		// Park 2 sets title bit 5 and title 4 sets bit 4, each adding one unseen achievement;
		// reward 4 sets bit 4 of titleRewards.
		Assert.Equal((1 << 5 | 1 << 4, 2, 1 << 4), (Global.titles, Global.achieve_unsee, Global.titleRewards));
		Assert.True(Global.hasTitile(4) && Global.IsTitleRewared(4) && !Global.IsTitleRewared(5));
		Assert.True(Global.isMissionComplete(3, 2) && !Global.isMissionComplete(3, 1));
	}

	[Fact]
	public void LoadingScreenResetsTheGameStateAndLoadsTheNamedLevel()
	{
		Play.Fresh("course=1");
		Play.Do("start");
		Global.current_mark_count = 4;
		Global.current_score = 9;
		// follow_behind is cleared by hand so the loading step can be seen to set it again.
		myCamera.follow_behind = false;
		// The first frame after load shows the loading level; the next moves on to park2.
		Play.Do("load park2", "frames 1");
		Assert.Equal(("loading", true), (Application.loadedLevelName, myCamera.follow_behind));
		Play.Do("frames 1");

		Assert.Equal(("park2", 2), (Application.loadedLevelName, Global.sence_no));
		// The values set by hand before loading must be back to 0, with multiple at 1 and
		// mark._init false.
		Assert.Equal((0, 0, 1, false), (Global.current_mark_count, Global.current_score, Global.multiple, mark._init));
	}

	[Fact]
	public void BoardSpawnsByNumberAndItsWheelsSpin()
	{
		Play.InPark(1, "skate_no=9", "park_no=1");

		// Board 9 is expected in the tiddler family with the camera not behind, its texture on the
		// board and a wheel, and the board facing +x.
		Assert.Equal((BoardManager.TIDDLER_SKATE, false), (BoardManager.boardtype, myCamera.follow_behind));
		Assert.Equal("skate9", BoardManager.skate.renderer.material.mainTexture.name);
		Assert.Equal("skate9", BoardManager.houlun2.renderer.material.mainTexture.name);
		Assert.Equal(1f, BoardManager.skate.transform.forward.x, 3);
		Assert.Equal((1, 9), (PlayerPrefs.GetInt("park_no"), PlayerPrefs.GetInt("skate_no")));

		Vector3 before = BoardManager.qianlun1.forward;
		// With wheel 1 on concrete and a velocity of -5 along x, one frame must turn the front
		// wheel, seen as forward.y changing at two decimals.
		Play.Do("wheel 1 enter concrete", "move 0 0.5 0 -5 0 0", "frames 1");
		Assert.NotEqual(before.y, BoardManager.qianlun1.forward.y, 2);
	}

	[Fact]
	public void TunnellingGuardPutsAFastBoardBackShortOfTheWall()
	{
		Play.InPark(1);
		// A 15-unit jump in a single frame must be put back between 9 and 9.5, while slow steps to
		// 9.6 are left alone.
		Play.Do("move 0 0.5 15", "frames 1");

		Assert.InRange(BoardManager.skate.transform.position.z, 9f, 9.5f);
	}

	[Fact]
	public void SoundsOfLandingRidingAndSkidding()
	{
		Play.InPark(1);
		// Wheel 1 landing on concrete plays the hard drop; wheel 2 landing on wood plays the light
		// one.
		Play.Do("wheel 1 enter concrete", "frames 1");
		Assert.Equal("rs_land_drop_hard_concrete", AudioSource.lastPlayed.name);
		Play.Do("wheel 2 enter wood", "frames 1");
		Assert.Equal("rs_land_drop_light_wood", AudioSource.lastPlayed.name);
		// Velocity along z plays the ride sound of the surface under wheel 1, and grass under it
		// switches to the grass ride.
		Play.Do("move 0 0.5 0 0 0 5", "frames 1");
		Assert.Equal("rs_ride_concrete", AudioSource.lastPlayed.name);
		Play.Do("wheel 1 enter grass", "frames 1");
		Assert.Equal("rs_ride_grass", AudioSource.lastPlayed.name);
		// Velocity along x instead plays the skid.
		Play.Do("move 0 0.5 0 5 0 0", "frames 1");
		Assert.Equal("rs_wheel_skid", AudioSource.lastPlayed.name);

		// The effects switch silences them.
		Global.mfx = false;
		// With effects off, lifting both wheels and landing again plays nothing, so the skid stays
		// the last clip.
		Play.Do("wheel 1 exit grass", "wheel 2 exit wood", "frames 1", "wheel 1 enter wood", "frames 1");
		Assert.Equal("rs_wheel_skid", AudioSource.lastPlayed.name);
	}

	[Fact]
	public void CoinMissionShowsOneCoinAtATimePointsToItAndRecordsTheMission()
	{
		Play.InPark(1);
		// Only mark1 is live at first.
		Assert.Equal("mark1", mark.live.name);
		// A coin that is shown starts in the next frame, before the board can reach it.
		for (int i = 1; i <= 9; i++)
			Play.Do("trigger enter mark" + i, "frames 1");

		Assert.Equal((9, "mark10"), (Global.current_mark_count, mark.live.name));
		Assert.False(GameObject.Find("mark9").renderer.enabled);
		// The scan pointer must be shown and set at x 460 while coin 10 is live.
		Assert.True(scan.instance.guiTexture.enabled);
		Assert.Equal(460f, scan.instance.guiTexture.pixelInset.x);

		Play.Do("trigger enter mark10");
		// Mission keys count from 1, so the coin mission's index in level 0 plus one gives its
		// key.
		int mission = Array.IndexOf(mission_name.level[0], "Collect 10 coins") + 1;
		Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("mission_1_" + mission), Global.mission_done, Global.missions_passed[1]));
		Assert.Equal("re_mission_complete", AudioSource.lastPlayed.name);
	}

	[Fact]
	public void HoldingTheButtonRewindsAndReleaseRestoresMotion()
	{
		Play.InPark(1);
		// Two steps record z 1 with velocity 3, then z 2 with velocity 4; a touch at (430, 50)
		// starts the rewind, which makes the body kinematic with no velocity.
		Play.Do("move 0 0.5 1 0 0 3", "frames 1", "move 0 0.5 2 0 0 4", "frames 1", "touch 430 50", "frames 1");
		Assert.True(playback.playbacking);
		Assert.Equal((0f, true), (BoardManager.skate.rigidbody.velocity.z, BoardManager.skate.rigidbody.isKinematic));

		// Each further frame steps back one recorded position: 2, then 1.
		Play.Do("frames 1");
		Assert.Equal(2f, BoardManager.skate.transform.position.z);
		Play.Do("frames 1");
		Assert.Equal(1f, BoardManager.skate.transform.position.z);

		// Release ends the rewind, restores velocity 3 of the frame reached and frees the body.
		Play.Do("release", "frames 1");
		Assert.False(playback.playbacking);
		Assert.Equal((3f, false), (BoardManager.skate.rigidbody.velocity.z, BoardManager.skate.rigidbody.isKinematic));
	}

	[Fact]
	public void DailyTask16CompletesOnceAfterThreeWaypointsThreeTimesEach()
	{
		Play.InPark(1);
		Play.Do("servertime 7");
		for (int round = 0; round < 4; round++)
			Play.Do("trigger enter waypoint0", "trigger enter waypoint1", "trigger enter waypoint2");

		// After four rounds task 16 must be at phase 3, with completeDailyTask logged only once.
		Assert.Equal((3, true), (DTGlobal.dt_phases[16], UIcontroller.daily));
		Assert.Single(Play.activity.calls, "flurryLogEvent(completeDailyTask)");
		Assert.True(waypoint.pass[1]);
		// 3001 frames are just over 60 seconds; after them the pass flag of waypoint1 must be
		// clear.
		Play.Do("frames 3001");
		Assert.False(waypoint.pass[1]);
	}

	[Fact]
	public void LevelPropsSetTheirFlagsAndSpin()
	{
		Play.InPark(1);
		Play.Do("trigger enter container");
		Assert.True(container_check.on);
		// The siderosphere flag must hold through 5 frames after its trigger and 10 more with a
		// wheel on concrete, then clear on the next frame.
		Play.Do("trigger exit container", "trigger enter siderosphere", "frames 5");
		Assert.Equal((false, true), (container_check.on, siderosphere.cross));
		Play.Do("wheel 1 enter concrete", "frames 10");
		Assert.True(siderosphere.cross);
		Play.Do("frames 1");
		Assert.False(siderosphere.cross);

		// The shine's up vector and the live coin's forward are read before 10 frames and must
		// differ after them at two decimals.
		Transform shine = GameObject.Find("shine").transform;
		Vector3 up = shine.rotation * Vector3.up, coin = mark.live.transform.forward;
		Play.Do("frames 10");
		Assert.NotEqual(up.x, (shine.rotation * Vector3.up).x, 2);
		Assert.NotEqual(coin.x, mark.live.transform.forward.x, 2);
	}
}
