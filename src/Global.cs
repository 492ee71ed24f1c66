/*
 * Keeps the game's shared state in static fields, with helpers that keep it in step with
 * PlayerPrefs and the Android activity. Parks, skates, titles and title rewards are integer bit
 * sets in which bit n stands for item n. Each add method sets a bit and saves it, then grants
 * through addTitile any title whose condition is now met. initEXP derives level, exp and expstr
 * from mission_done. The gold helpers save the balance and send it to the activity. GameController
 * reads most of these fields back from PlayerPrefs at startup.
 */
using UnityEngine;

public class Global
{
	/// <summary>
	/// Levels count up from 1; initEXP continues past LEVEL_LEGEND, adding one level per 40
	/// missions up to 99.
	/// </summary>
	public const int LEVEL_NONE = 1;
	public const int LEVEL_ROOKIE = 2;
	public const int LEVEL_SKATER = 3;
	public const int LEVEL_PROSKATER = 4;
	public const int LEVEL_SUPERSTAR = 5;
	public const int LEVEL_LEGEND = 6;

	static public string load_name = "home";
	static public int current_mark_count = 0;
	static public int current_score = 0;
	static public int gold = 0;
	static public int days = 0;
	static public string last_action_name;
	static public int multiple;
	static public int done = 0;
	static public int skate_gotten = 0;
	static public int park_gotten = 0;
	static public int sence_no;
	static public int mission_done = 0;
	static public int level;
	static public string expstr;
	static public int exp = 0;
	static public bool firstGame;

	//package setting
	static public int sound = 6;
	static public bool music = true;
	static public bool mfx = true;
	static public bool luckyday = false;
	
	static private int skate_count = 0;

	static public int[] skateLockRank = {1,1,2,3,3,4,5,1,3,4,5,6,4,5,6,3,4,5,6};
	static public int[] parkPrices = {0,0,0,0,50,70,70,150,200};
	/// <summary>
	/// Indexed by scene number 1 to 8.
	/// </summary>
	static public int[] missions_passed = new int[9];
	static public bool buyThisTime = false;
	
	/// <summary>
	/// Stores the target name in load_name before switching to the scene named loading.
	/// </summary>
	static public void LoadLevel(string levelname)
	{
		myCamera.follow_behind = true;
		load_name = levelname;
		Application.LoadLevel("loading");
	}
	/// <summary>
	/// Tiers start at 30, 54, 85, 125 and 160 missions, and below 160 exp is the integer percentage
	/// through the current tier. For example, 100 missions gives PROSKATER, exp 37 and expstr
	/// "100/125". From 160 on, exp grows 2.5 per mission and expstr keeps its last value; 250
	/// missions gives level 8 with exp 25.
	/// </summary>
	static public void initEXP() {
		if (mission_done >= 160) {
			level = (mission_done - 160) / 40 + LEVEL_LEGEND;
			if (level <= 99) {
				exp = (int)((mission_done - 160) % 40 * 2.5f);	
			} else {
				level = 99;
				exp = 100;	
			}
		} else if (mission_done >= 125) {
			level = LEVEL_SUPERSTAR;
			expstr = mission_done.ToString() + '/' + 160;
			exp = (int)((mission_done -  125) / 35f * 100);
		} else if (mission_done >= 85) {
			level = LEVEL_PROSKATER;
			expstr = mission_done.ToString() + '/' + 125;
			exp = (int)((mission_done - 85) / 40f * 100);
		} else if (mission_done >= 54) {
			level = LEVEL_SKATER;
			expstr = mission_done.ToString() + '/' + 85;
			exp = (int)((mission_done - 54) / 31f * 100);
		} else if (mission_done >= 30) {
			level = LEVEL_ROOKIE;
			expstr = mission_done.ToString() + '/' + 54;
			exp = (int)((mission_done - 30) / 24f * 100);
		} else {
			level = LEVEL_NONE;
			expstr = mission_done.ToString() + '/' + 30;
			exp = (int)(mission_done / 30f * 100);
		}
		// Every call at SUPERSTAR or above grants title 1 again; addTitile counts it as unseen
		// only the first time.
		if (level >= LEVEL_SUPERSTAR) {
			addTitile(1);
		}
	}
	
	/// <summary>
	/// num is added as given, negative values included, then saved under scoin and sent to the
	/// activity through setGem.
	/// </summary>
	static public void addGold(int num) {
		gold += num;
		
		PlayerPrefs.SetInt("scoin",gold);
		PlayerPrefs.Save();
        GameController.currentActivity.Call("setGem", gold);
	}
	
	static public void spendGold(int cost) {
		// The balance is not compared first: gold 10 with cost 25 leaves -15. buyThisTime is set
		// on every spend.
		gold -= cost;
		PlayerPrefs.SetInt("scoin",gold);
		PlayerPrefs.Save();
		buyThisTime = true;
        GameController.currentActivity.Call("setGem", gold);
	}
	
	static public void addNewPark(int no) {
		if (!hasPark(no)) {
			// Adding the bit works like setting it, because hasPark has just shown that bit is
			// clear.
			park_gotten+=1 << (no & 31);
			PlayerPrefs.SetInt("park_gotten",park_gotten);
			PlayerPrefs.Save();
			
			bool parkMissing = false;
			for (int i = 1; i <= 8; i++) {
				if (!hasPark(i)) {
					parkMissing = true;
					break;
				}
			}
			
			// Owning parks 1 to 8 grants title 2, and parks 2 to 8 grant titles 5 to 11 in order.
			if (!parkMissing)
				addTitile(2);
				
			if (no == 2)
				addTitile(5);
			if (no == 3)
				addTitile(6);
			if (no == 4)
				addTitile(7);
			if (no == 5)
				addTitile(8);
			if (no == 6)
				addTitile(9);
			if (no == 7)
				addTitile(10);
			if (no == 8)
				addTitile(11);
		}
	}
	
	static public bool hasPark(int no) {
		// Shifts and tests for an odd value to read bit no; park_gotten 3 gives true for 0 and 1
		// and false for 2.
		return (park_gotten >> no) % 2 == 1;
	}
	
	static public void addNewSkate(int no) {
		if (!hasSkate(no)) {
			skate_gotten+=1 << (no  & 31);
			// The cached count moves only on an already-filled cache; an empty one counts the new
			// board when getSkateCount fills it below.
			if (skate_count != 0)
				skate_count++;
			PlayerPrefs.SetInt("skate_gotten",skate_gotten);
			PlayerPrefs.Save();
			
			// Owning 18 or more skates grants title 0; the four loops below grant titles 12, 13,
			// 14 and 15 for owning all of skates 0-6, 7-11, 15-18 and 12-14.
			if ( getSkateCount() >= 18 )
				addTitile(0);
			
			//Reward Titles Here
			bool skateMissing = false;
			for (int i = 0; i <= 6; i++) {
				if (!hasSkate(i)) {
					skateMissing = true;
					break;
				}
			}
			if (!skateMissing) {
				addTitile(12);
			}
			skateMissing = false;
			for (int i = 7; i <= 11; i++) {
				if (!hasSkate(i)) {
					skateMissing = true;
					break;
				}
			}
			if (!skateMissing) {
				addTitile(13);
			}
			skateMissing = false;
			for (int i = 15; i <= 18; i++) {
				if (!hasSkate(i)) {
					skateMissing = true;
					break;
				}
			}
			if (!skateMissing) {
				addTitile(14);
			}
			skateMissing = false;
			for (int i = 12; i <= 14; i++) {
				if (!hasSkate(i)) {
					skateMissing = true;
					break;
				}
			}
			if (!skateMissing) {
				addTitile(15);
			}
		}
	}
	
	static public bool hasSkate(int no) {
		return (skate_gotten >> no) % 2 == 1;
	}
	
	/// <summary>
	/// Zero doubles as the empty-cache marker, so with no skates owned every call counts again over
	/// bits 0 to UIGlobal.skates_size minus one.
	/// </summary>
	static public int getSkateCount() {
		if (skate_count != 0)
			return skate_count;
		
		int sum = 0;
		for (int i = 0; i < UIGlobal.skates_size; i++) {
			if (hasSkate(i))
				sum++;
		}
		skate_count = sum;
		return sum;
	}
	
	static public bool isMissionComplete(int sence_no,int mission_no){
		// Uses the same mission_scene_mission key format as GameController.actionCount.
		return (PlayerPrefs.HasKey("mission_" + sence_no + "_" + mission_no) && PlayerPrefs.GetInt("mission_" + sence_no + "_" + mission_no) == 1);
	}
	
	static public int total_pts = 0;
	static public int nice_combo = 0;
	static public float total_fly = 0;
	static public int grind_inch = 0;
	static public int achieve_unsee = 0;

	static public int titles = 0;
	static public int titleRewards = 0;
	/// <summary>
	/// One coin amount per title number, 0 to 19.
	/// </summary>
	static public int[] titleCoin = {20,50,20,5,5,2,2,2,2,2,2,2,5,5,5,5,10,10,5,1};
	
	static public bool hasTitile(int no) {
		// True once a title has either been earned or been rewarded.
		return (titles >> no) % 2 == 1 || (titleRewards >> no) % 2 == 1;
	}
	
	static public void addTitile(int no) {
		// Reloads the saved set before setting the bit, so the saved value wins over the in-memory
		// one. achieve_unsee grows only when the bit was clear: adding title 3 to a saved 8
		// changes nothing, while adding it to 0 raises the count.
		titles = PlayerPrefs.GetInt("title_gotten",0);
		if ((titles & 1 << no) == 0) {
			achieve_unsee ++;
		}
		titles |= 1 << (no & 31);
		PlayerPrefs.SetInt("achieve_unsee",achieve_unsee);
		PlayerPrefs.SetInt("title_gotten",titles);
		PlayerPrefs.Save();
	}
	
	static public bool IsTitleRewared(int no) {
		return (titleRewards >> no) % 2 == 1;
	}

	static public void rewardTitle(int no) {
		// Uses the same reload-then-set pattern as addTitile but leaves achieve_unsee alone, and
		// it does not check that the title was earned.
		titleRewards = PlayerPrefs.GetInt("titleRewards",0);
		titleRewards |= 1 << (no & 31);
		PlayerPrefs.SetInt("titleRewards",titleRewards);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Seconds left on the countdown that GameController runs; -1 means the countdown is off.
	/// </summary>
	static public int timeleft = 0;
	static public bool neverPause = true;
	
	static public int rate = 0;
	
	/// <summary>
	/// Set to true by onServerTimeRecived once a server time has been handled.
	/// </summary>
	static public bool net = false;
}
