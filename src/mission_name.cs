/// <summary>
/// Holds the mission descriptions for eight levels and a target number for each mission, and
/// formats the descriptions once so they display as wrapped lines. Each line array pairs index by
/// index with the level array of the same number. The jagged line and level arrays collect them, so
/// one level index and one mission index select both the number and the text. format rewrites the
/// level strings in place behind the static init flag, so any later read sees the wrapped text.
/// </summary>
public class mission_name {
	/// <summary>
	/// Line length limit used by format: a break goes at the last space at or before begin + WIDTH.
	/// </summary>
	private const int WIDTH = 25;
	
	public mission_name(){
    }
	
	//裁剪完成的标志
	public static bool init = false;
	
	/// <summary>
	/// line1 and level1 both have 15 entries; the last target, 10, pairs with collecting 10 coins,
	/// and every other entry is 1.
	/// </summary>
	public static int[] line1 = {1,1,1,1,1,1,1,1,1,1,1,1,1,1,10};
	public static string[] level1 = {"Do a kickflip"
			,"Do 3 non-stop heelflips"
			,"Flip once in the pool"
			,"Jump once"
			,"Get 2,400 pts successively in 30s"
			,"Do a grind for 3s"
			,"Do a 360 flip to get 150 pts"
			,"Do a 50-50 trick"
			,"Do 2 nollies in 20s"
			,"Do a hardflip"
			,"Do a grind and then a kickflip"
			,"Bounce the swim ring into the blue pool"
			,"Do a kickflip while jumping through the iron ring"
			,"Get 200 pts by jumping once and then landing on the grass"
			,"Collect 10 coins"
	};
	/// <summary>
	/// line2 and level2 both have 20 entries; index 15 (10) pairs with collecting 10 coins and
	/// index 18 (5) with doing 5 fs pop shove-its.
	/// </summary>
	public static int[] line2 = {1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,10,1,1,5,1};
	public static string[] level2 = {"Flip once with new skateboard"
			,"Do a late heelflip"
			,"Do any grind tricks"
			,"Do a 360 pop shove-it and a kickflip while jumping"
			,"Do a nightmare"
			,"Do 5 non-stop kickflips in 30s"
			,"Do a kickflip on the container"
			,"Do any combo tricks once"
			,"Do 2 heelflips while jumping"
			,"Do 3 non-stop pop shoveits"
			,"Get 20,000 pts in total when you play one game"
			,"Do a pop shove-it and land on slider"
			,"Do a varial heelflip and a varial kickflip"
			,"Do any tricks once to get 1 point"
			,"Do a 540 trick"
			,"Collect 10 coins"
			,"Do a nose slide"
			,"Do a late kickflip"
			,"Do 5 fs pop shove-its"
			,"Get 3,600 pts successively in 30s"
	};
	/// <summary>
	/// Index 11 (10) pairs with the mission to collect 10 coins; every other entry is 1.
	/// </summary>
	public static int[] line3 = {1,1,1,1,1,1,1,1,1,1,1,10,1,1,1,1,1,1,1,1};
	public static string[] level3 = {"Slide on the rail for 6s"
			,"Do a grind to get 400 pts"
			,"Do a 50-50 on the cylinder rail"
			,"Do 3 non-stop 360 hardflips"
			,"Do a smith"
			,"Do 10 non-stop 360 pop shovits"
			,"Do a crooked grind for 3s"
			,"Do 3 non-stop nollie pop shove-its"
			,"Do a pop shovit when sliding down"
			,"Do 5 360 tricks in 30s"
			,"Do a double flip and land on any wooden board"
			,"Collect 10 coins"
			,"Do a nollie varial heelflip"
			,"Get 800 pts in 30s, but no more than 2,400 pts"
			,"Do pop shovit --> grind"
			,"Do an impossible trick"
			,"Do a combo trick to get 300 pts"
			,"Do any tricks with tiddler board"
			,"Buy a board or a park"
			,"Acquire the title of proskater"
	};
	/// <summary>
	/// Targets can be distances as well as counts: index 6 (20) is collecting 20 coins, index 10
	/// (2000) is sliding 2,000 meters and index 13 (5) is flipping the board 5 times.
	/// </summary>
	public static int[] line4 = {1,1,1,1,1,1,20,1,1,1,2000,1,1,5,1,15,1,1,1,1};
	public static string[] level4 = {"Slide around the second floor's track in 60s"
			,"Do any tricks to get 150 pts in fluorescence light"
			,"Jump once to get 200 pts"
			,"Do a grind on the middle oval-shaped turnplate"
			,"Do a nollie to get 30 pts"
			,"Do a kickflip on the U-shaped track"
			,"Collect 20 coins"
			,"Do a tail slide to get 300 pts"
			,"Do a combo trick of nollie pop shovit and flip"
			,"Get 3,200 pts in 30s"
			,"Slide 2,000 meters with mountain board"
			,"Do two 540 tricks in 10s"
			,"Do a grind for 4s"
			,"Flip over the board 5 times in total"
			,"Slide 1,000 meters without pause and touching any obstacles"
			,"Do a 360 hard flip"
			,"Jump once on the track of second floor to get 200 pts"
			,"Do a kickflip when jumping from second floor to ground floor"
			,"Do a triple trick"
			,"Jump up into the fluorescent area and stay in the air for 1s"
	};
	/// <summary>
	/// Index 13 (5) is getting 1 point 5 times, index 14 (20) is collecting 20 coins and index 17
	/// (5) is doing five 360 flips.
	/// </summary>
	public static int[] line5 = {1,1,1,1,1,1,1,1,1,1,1,1,1,5,20,1,1,5,1,1};
	public static string[] level5 = {"Do a 540 trick"
			,"Do a combo trick to get 200 pts"
			,"Do a 360 pop shovit on the top"
			,"Do a grind on yellow raill"
			,"Do a nollie on the blue floor"
			,"Do a trick from heelflip to grind"
			,"Do a pop shovit on the wooden floor once"
			,"Do a rail on the rounded track of skatepark for 3s"
			,"Do 10 non-stop 360 tricks in 45s"
			,"Do a triple trick"
			,"Do a nollie hardflip"
			,"Jump once to get 400 pts"
			,"Do a kickflip and land on the blue floor"
			,"Do one trick to get 1 point, 5 times in total"
			,"Collect 20 coins"
			,"Do popshovit --> rail slide"
			,"Do a triple flip on the top"
			,"Do 5 360 flips"
			,"Do any combo tricks to get 450 pts"
			,"Do a nollie fs 360 pop shove-it"
	};
	/// <summary>
	/// Index 13 (20) pairs with collecting 20 coins and index 14 (10) with doing ten 360 flips.
	/// </summary>
	public static int[] line6 = {1,1,1,5,6,5,1,1,5,1,1,1,1,20,10,5,1,5,1,1};
	public static string[] level6 = {"Climb to the top of the ladder in 5s"
			,"Do a grind for 7s"
			,"Do 2 kickflips while jumping"
			,"Do 2 heelflips while jumping"
			,"Do 3 kickflips and 3 popshovits"
			,"Do a smith grind and get 200 pts"
			,"Do 5 non-stop 360 tricks in 30s"
			,"Do a nightmare above the central giant rubber duck"
			,"Do 5 impossibles"
			,"Do a kickflip on the U-shaped track"
			,"Get 5,000 ps in 30s"
			,"Do a crooked grind and get 200 pts"
			,"Get 50,000 pts when you play one game"
			,"Collect 20 coins"
			,"Do ten 360 flips"
			,"Do 5 late heelflips"
			,"Do a double flip to get 100 pts"
			,"Do 5 'fs 540 pop shove-it'"
			,"Do pop shovit --> kickflip"
			,"Do 5 non-stop nollie tricks above the central gaint rubber duck"
	};
	/// <summary>
	/// Index 5 (12) pairs with collecting 12 coins and index 8 (3) with doing 3 triple tricks.
	/// </summary>
	public static int[] line7 = {1,1,1,1,1,12,1,1,3,1,1,1,1,1,3,12,1,1,1,1};
	public static string[] level7 = {"Do a nollie 360 hardflip"
			,"Do a 360 hardflip on wooden board"
			,"Do 3 non-stop late tricks"
			,"Get 300 pts by doing any tricks on wooden board"
			,"Do a kickflip and land on the green grass"
			,"Collect 12 coins"
			,"Do a grind for 3s"
			,"Get 2,000 pts in 30s"
			,"Do 3 triple tricks"
			,"Get 300 pts by doing any tricks once"
			,"Get 1 point by doing any trick and land on wooden board"
			,"Do a combo trick, including a trick with 'nollie' in its name"
			,"Do fs pop shove-it --> kickflip once"
			,"Do 3 non-stop grinds"
			,"Do 3 50-50 grinds"
			,"Do 3 non-stop 360 flips"
			,"Do any tricks to get 200 pts and land on wooden board"
			,"Do 2 non-stop nollie inward heelflip"
			,"Do a grind trick for 5s"
			,"Do 2 triple tricks in 10s"
	};
	/// <summary>
	/// Index 1 (14) pairs with collecting 14 coins and index 7 (3) with doing three 360 flip
	/// tricks.
	/// </summary>
	public static int[] line8 = {1,14,1,1,1,1,1,3,1,1,1,1,1,1,1,1,3,1,14,3};
	public static string[] level8 = {"Do a 360 varilar heelflip"
			,"Collect 14 coins"
			,"Do any 540 tricks once on roof"
			,"Do a nollie varilar kickflip on wooden board"
			,"Jump once and stay in the sky for 1.2s"
			,"Do 10 non-stop kickflips on roof"
			,"Get 2000 pts in 30s"
			,"Do 3 '360 flip' tricks"
			,"Do 3 non-stop hard flips"
			,"Do a trick and get 1 point"
			,"Do a combo trick, including a 540 trick"
			,"Do 3 non-stop double tricks"
			,"Do pop shove-it --> kickflip"
			,"Do 2 nollie tricks in 10s"
			,"Do a 720 pop shovit"
			,"Do 5 non-stop impossible trick"
			,"Do 3 'fs 540 pop shove-it'"
			,"Do a combo trick to get 250 pts"
			,"Do 3 non-stop nightmares"
			,"Do 3 '360 pop shovit' tricks"
	};
	
	/// <summary>
	/// Index i holds level i+1. The jagged arrays hold the same inner arrays as level1 to level8,
	/// so format's changes through level also show in those arrays.
	/// </summary>
	public static int[][] line = {line1,line2,line3,line4,line5,line6,line7,line8};
	public static string[][] level = {level1,level2,level3,level4,level5,level6,level7,level8};
	
	/// <summary>
    /// 对level的数组内的字符串格式化
    /// </summary>
    public static void format(){
		// init is static and is set only here, so the wrapping happens once per run and any later
		// call returns at once.
		if(init)return;
		init = true;
		for(int ii=0;ii<level.Length;ii++){
			for(int jj=0;jj<level[ii].Length;jj++){
				string s = level[ii][jj];
				char[] cs = s.ToCharArray();
				int begin = 0;
				// Keeps breaking while more than WIDTH characters remain after begin, which also
				// keeps begin + WIDTH a valid index. Example: "Do a kickflip on the container" has
				// 30 characters; the backward search from index 25 finds the space at 20, so it
				// becomes "Do a kickflip on the\ncontainer" and begin moves to 21, which ends the
				// loop.
				while(begin+WIDTH<cs.Length){
					// Searches backward from the limit itself, so a space exactly at begin + WIDTH
					// is used and the line after it starts just past the break.
					for(int i=begin+WIDTH;i>=begin;i--){
						if(cs[i] == ' '){
							cs[i] = '\n';
							begin = i+1;
							break;
						}
					}
				}
				// Writes the wrapped text back into the shared array in place of the original.
				level[ii][jj] = new string(cs);
			}
		}
    }
}
