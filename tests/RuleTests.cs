/*
 * Checks the rules behind the jobs, case by case. Each row or case restarts through Play.Fresh or
 * Play.InPark with its own saved lines, runs the start's commands and compares statics as tuples,
 * so one assertion covers several values.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
	/// <summary>
	/// 29 missions give level 1 with 96 exp while 30 begins level 2 at 0; 10000 is expected at
	/// level 99 with 100, and title 1 is held from level 5 up.
	/// </summary>
	[Theory]
	[InlineData(29, 1, 96)]
	[InlineData(30, 2, 0)]
	[InlineData(100, 4, 37)]
	[InlineData(125, 5, 0)]
	[InlineData(200, 7, 0)]
	[InlineData(10000, 99, 100)]
	public void LevelBandsAndTheTitleOfLevelFive(int missions, int level, int exp)
	{
		Play.Fresh("mission_done=" + missions);
		Play.Do("start");
		Assert.Equal((level, exp, level >= 5), (Global.level, Global.exp, Global.hasTitile(1)));
	}

	/// <summary>
	/// Rows are comma-split into saved lines; day 1 after 365 or 366 extends the streak by one,
	/// while a streak of 9 or a three-day gap restarts it at 1.
	/// </summary>
	[Theory]
	[InlineData("day=365,days=2", 1, 3)]
	[InlineData("day=366,days=4", 1, 5)]
	[InlineData("day=100,days=9", 101, 1)]
	[InlineData("day=100,days=3", 103, 1)]
	[InlineData("day=100", 101, 1)]
	[InlineData("days=5", 101, 1)]
	public void StreakRules(string saved, int serverDay, int days)
	{
		Play.Fresh(saved.Split(','));
		Play.Do("start", "servertime " + serverDay);
		// Whatever the row, done follows days, there is no lucky day and task 16 opens at phase 2.
		Assert.Equal((days, days, false, 2), (Global.days, Global.done, Global.luckyday, DTGlobal.dt_phases[16]));
	}

	[Fact]
	public void SameDayGivesTheLuckyDayWithTheStoredRewardAndNoNewTasks()
	{
		Play.Fresh("day=100", "days=3", "done=6");
		Play.Do("start", "servertime 100");
		// The saved server day again leaves days at 0, keeps the stored done of 6, gives the lucky
		// day and leaves task 16 at phase 0.
		Assert.Equal((0, 6, true, 0), (Global.days, Global.done, Global.luckyday, DTGlobal.dt_phases[16]));
	}

	[Fact]
	public void ParksAreAddedOnceAndAllOfThemGiveTitleTwo()
	{
		Play.Fresh();
		Play.Do("start", "park 2", "park 2");
		// The second park 2 adds nothing: only bit 5 of titles and one unseen achievement.
		Assert.Equal((7, 1 << 5, 1), (Global.park_gotten, Global.titles, Global.achieve_unsee));
		for (int park = 3; park <= 8; park++)
			Play.Do("park " + park);
		// Parks 3 to 8 complete the set, giving titles 2 and 11.
		Assert.True(Global.hasTitile(2) && Global.hasTitile(11));
		Play.Do("title 2");
		Assert.Equal(8, Global.achieve_unsee);
	}

	[Fact]
	public void BoardCountFollowsNewBoardsOnly()
	{
		Play.Fresh();
		Play.Do("start");
		Assert.Equal(1, Global.getSkateCount());
		// A new game counts one board, and board 4 twice raises the count only to 2.
		Play.Do("board 4", "board 4");
		Assert.Equal(2, Global.getSkateCount());
		for (int board = 0; board <= 6; board++)
			Play.Do("board " + board);
		// Boards 0 to 6 give title 12 but not 13; title 0 comes only when board 17 follows 7 to
		// 16.
		Assert.True(Global.hasTitile(12) && !Global.hasTitile(13));
		for (int board = 7; board <= 16; board++)
			Play.Do("board " + board);
		Assert.False(Global.hasTitile(0));
		Play.Do("board 17");
		Assert.True(Global.hasTitile(0));
	}

	[Theory]
	[InlineData(0, BoardManager.INDOOR_SKATE, true)]
	[InlineData(7, BoardManager.TIDDLER_SKATE, false)]
	[InlineData(12, BoardManager.SPECIAL_SKATE, true)]
	[InlineData(13, BoardManager.SPECIAL_SKATE, true)]
	[InlineData(14, BoardManager.SPECIAL_SKATE, false)]
	[InlineData(16, BoardManager.MONTAIN_SKATE, true)]
	public void BoardFamilies(int board, int type, bool followBehind)
	{
		Play.InPark(2, "skate_no=" + board);
		// The camera follows behind exactly when the board faces +z; otherwise it faces -z.
		Assert.Equal((type, followBehind, followBehind ? 1f : -1f), (BoardManager.boardtype, myCamera.follow_behind, BoardManager.skate.transform.forward.z));
		Assert.Equal("skate" + board, BoardManager.skate.renderer.material.mainTexture.name);
	}

	[Fact]
	public void TunnellingGuardLeavesSlowStepsAlone()
	{
		Play.InPark(1);
		// Each small step lands where it was put, the last at 9.6.
		Play.Do("move 0 0.5 5", "frames 1", "move 0 0.5 9.1", "frames 1", "move 0 0.5 9.35", "frames 1", "move 0 0.5 9.6", "frames 1");
		Assert.Equal(9.6f, BoardManager.skate.transform.position.z);
	}

	[Fact]
	public void RewindHeldPastTheRecordStaysAtTheOldestFrame()
	{
		Play.InPark(1);
		// Rewinding 200 frames after one step to z 3 stops at the oldest recorded frame, z 0 at
		// height 0.5.
		Play.Do("move 0 0.5 3", "touch 430 50", "frames 200");
		Assert.Equal(0.5f, BoardManager.skate.transform.position.y);
		Assert.Equal(0f, BoardManager.skate.transform.position.z);
		// A touch at (10, 10), away from the button, ends the rewind.
		Play.Do("touch 10 10", "frames 1");
		Assert.False(playback.playbacking);
	}

	[Fact]
	public void ACoinCountsOnceAndAPassedMissionIsNotCountedAgain()
	{
		int mission = System.Array.IndexOf(mission_name.level[0], "Collect 10 coins") + 1;
		// With the coin mission already passed and mission_done 1, the same coin twice counts
		// once, and ten coins raise neither mission_done nor the passed flag.
		Play.InPark(1, "mission_1_" + mission + "=1", "mission_done=1");
		Play.Do("trigger enter mark1", "trigger enter mark1", "frames 1");
		Assert.Equal((1, "mark2"), (Global.current_mark_count, mark.live.name));
		for (int i = 2; i <= 10; i++)
			Play.Do("trigger enter mark" + i, "frames 1");
		Assert.Equal((10, 1, 1), (Global.current_mark_count, Global.mission_done, Global.missions_passed[1]));
	}
}
