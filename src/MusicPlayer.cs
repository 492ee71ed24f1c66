/*
 * Plays skateboard sound effects from static wheel-contact and surface flags, with static Play
 * helpers that check the global sound settings before each playback. Each LateUpdate, unless home
 * is set, it reads collision_check and the per-wheel material checks. It plays one landing sound
 * per wheel when that wheel touches down after the board was airborne, keeps the ride loop matched
 * to the surface under wheel1, and starts or stops a skid sound from each wheel's velocity angle.
 * Start must first find the named scene objects, because LateUpdate reads skateboard, wheel1,
 * wheel2 and audio_background directly.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {
	
	public const string name_wood = "wood";
	public const string name_blackgreen = "blackgreen";
	public const string name_blue = "blue";
	public const string name_grass = "grass";
	public const string name_concrete = "concrete";
	public const string name_metal = "metal";
	public const string name_container = "container";
	private static string name_sorce_menu = "sorce_menu";
	private static string name_sorce_shop = "sorce_shop";
	
	//背景音乐开关
	public static float vol = .5f;

	//判断是否为home界面,当与核心游戏无关时，开启此选项
	public bool home;
	private AudioSource audio_background;

//声音
	public static void Play(AudioSource sorce, AudioClip clip){
		// Sources named for menu or shop music are gated by Global.music and every other source by
		// Global.mfx, so with the matching setting off the call returns before the clip is
		// assigned.
		if(sorce.name == name_sorce_menu || sorce.name == name_sorce_shop){
			if(!Global.music)return;
		}else{
			if(!Global.mfx)return;
		}
		
		sorce.audio.clip = clip;
		sorce.audio.Play();
	}
	
	/// <summary>
	/// Same gating as the two-argument overload, but this one stops any clip already playing and
	/// sets the source volume to v before starting the new clip. The other overload leaves the
	/// volume as it was.
	/// </summary>
	public static void Play(AudioSource sorce, AudioClip clip, float v){
		if(sorce.name == name_sorce_menu || sorce.name == name_sorce_shop){
			if(!Global.music)return;
		}else{
			if(!Global.mfx)return;
		}
		if(sorce.isPlaying){
			sorce.Stop();
			
		}
		sorce.audio.clip = clip;
		sorce.volume = v;
		sorce.audio.Play();
	}
//----------
	
	public AudioSource default_source;
	public AudioSource footsteps;
	public AudioSource landdrophard;
	public AudioSource landdroplight;
	public AudioSource ride;
	public AudioSource board;
	public AudioSource bump;
	public AudioSource skid;
	public AudioSource mission;//除了个别声音，基本上每个工程都要设置为AudioSource mission
	
	public AudioSource button;
	public AudioSource source_menu;
	public AudioSource source_shop;
	
	public AudioClip menu;
	public AudioClip qt_board_click_off;
	public AudioClip qt_board_click_on;
	public AudioClip qt_button_click_off;
	public AudioClip qt_button_click_on;
	public AudioClip qt_button_disabled;
	public AudioClip qt_cost_money;
	public AudioClip qt_menu_shop_click;
	public AudioClip qt_shop_click_on;
	public AudioClip qt_shop_click_on_2;
	public AudioClip qt_shop_money;
	public AudioClip qt_stage_change;
	public AudioClip qt_stage_go;
	public AudioClip re_mission_complete;
	public AudioClip rs_bird_park;
	public AudioClip rs_board_grind;
	public AudioClip rs_bump_concrete;
	public AudioClip rs_bump_concrete_2;
	public AudioClip rs_bump_metal;
	public AudioClip rs_bump_metal_2;
	public AudioClip rs_bump_wood;
	public AudioClip rs_bump_wood_2;
	public AudioClip rs_busy_city;
	public AudioClip rs_cicadas_night;
	public AudioClip rs_crash_concrete;
	public AudioClip rs_crash_grass;
	public AudioClip rs_crash_wood;
	public AudioClip rs_crash_wood_2;
	public AudioClip rs_footsteps_concrete;
	public AudioClip rs_footsteps_grass;
	public AudioClip rs_footsteps_wood;
	public AudioClip rs_grind_long;
	public AudioClip rs_land_drop_hard_concrete;
	public AudioClip rs_land_drop_hard_wood;
	public AudioClip rs_land_drop_light_concrete;
	public AudioClip rs_land_drop_light_wood;
	public AudioClip rs_ride_concrete;
	public AudioClip rs_ride_grass;
	public AudioClip rs_ride_wood;
	public AudioClip rs_wheel_grind;
	public AudioClip rs_wheel_skid;
	public AudioClip rs_wind_indoor;
	public AudioClip rs_wind_roof;
	
	public AudioClip shop;
	
	
	
	//-----------
	private GameObject skateboard;
	private GameObject wheel1;
	private GameObject wheel2;
	
	//材质
	public static string str;
	public static bool isWood(string str)
	{
		// Wood, blackgreen and blue all count as wood surfaces; the comparison is exact and
		// case-sensitive, so null or a differently cased name returns false.
		if(str == name_wood || str == name_blackgreen || str == name_blue){
			return true;
		}
		return false;
	}
	public static bool isGrass(string str)
	{
		if(str == name_grass ){
			return true;
		}
		return false;
	}
	public static bool isConcrete(string str)
	{
		if(str == name_concrete ){
			return true;
		}
		return false;
	}

	public static bool isMetal(string str)
	{
		if(str == name_metal || str == name_container){
			return true;
		}
		return false;
	}
	/// <summary>
	/// These parameterless overloads test the static str field instead of an argument, so str must
	/// be set before they are called.
	/// </summary>
	public static bool isWood()
	{
		if(str == name_wood || str == name_blackgreen || str == name_blue){
			return true;
		}
		return false;
	}
	public static bool isGrass()
	{
		if(str == name_grass ){
			return true;
		}
		return false;
	}
	public static bool isConcrete()
	{
		if(str == name_concrete ){
			return true;
		}
		return false;
	}
	public static bool isMetal()
	{
		if(str == name_metal || str == name_container){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// ready1 and ready2 are set while the board is airborne and each is cleared when its wheel
	/// lands, so each wheel's landing sound plays once per touchdown.
	/// </summary>
	bool ready1 = false;
	bool ready2 = false;
	/// <summary>
	/// Records which ride loop is playing: 0 none, 1 wood, 2 grass, 3 any other surface.
	/// </summary>
	int ridetype = 0;
	
	void Start () {
		if(!home){
			default_source = GameObject.Find("default_source").GetComponent<AudioSource>();
			skateboard = GameObject.Find("skateboard");
			wheel1 = GameObject.Find("wheel1");
			wheel2 = GameObject.Find("wheel2");
			
			audio_background = GameObject.Find("audio_background").GetComponent<AudioSource>();
		}
	}
	
	void LateUpdate () {
		if(home)return;
		if(collision_check.air){
			ready1 = true;
			ready2 = true;
		}else{
			// A wheel that lands while the other wheel is still airborne gets the hard drop sound,
			// and the second wheel to land gets the light one. Example: both flags true and w1
			// grounded gives the hard sound and clears ready1; when w2 lands, ready1 is false, so
			// the light sound plays. This also holds when both wheels land in the same frame.
			if(ready1 && collision_check.w1){
				if(ready2){
					if(material_check_wheel1.wood){
						Play(landdrophard,rs_land_drop_hard_wood);
					}else{
						Play(landdrophard,rs_land_drop_hard_concrete);
					}
				}else{
					if(material_check_wheel1.wood){
						Play(landdroplight,rs_land_drop_light_wood);
					}else{
						Play(landdroplight,rs_land_drop_light_concrete);
					}
				}
				ready1 = false;
			}
			if(ready2 && collision_check.w2){
				if(ready1){
					if(material_check_wheel2.wood){
						Play(landdrophard,rs_land_drop_hard_wood);
					}else{
						Play(landdrophard,rs_land_drop_hard_concrete);
					}
				}else{
					if(material_check_wheel2.wood){
						Play(landdroplight,rs_land_drop_light_wood);
					}else{
						Play(landdroplight,rs_land_drop_light_concrete);
					}
				}
				ready2 = false;
			}
			
			
		}
		
		// The ride loop runs only while the skateboard moves faster than 1 unit per second with
		// wheel1 grounded, and the surface is read from wheel1 alone. The clip restarts only when
		// the surface type changes or the loop has stopped, and starting it also stops
		// audio_background.
		if(skateboard.rigidbody.velocity.magnitude>1 && collision_check.w1){
			if(material_check_wheel1.wood){
				if(ridetype != 1 || !ride.isPlaying){
					ridetype = 1;
					Play(ride,rs_ride_wood);
					if(audio_background.isPlaying){
						audio_background.Stop();
					}
				}
				
			}else if(material_check_wheel1.grass){
				if(ridetype != 2 || !ride.isPlaying){
					ridetype = 2;
					Play(ride,rs_ride_grass);
					if(audio_background.isPlaying){
						audio_background.Stop();
					}
				}
			}else{
				if(ridetype != 3 || !ride.isPlaying){
					ridetype = 3;
					Play(ride,rs_ride_concrete);
					if(audio_background.isPlaying){
						audio_background.Stop();
					}
				}
			}
		}else{
			// When the board stops moving or wheel1 leaves the ground, the ride source is stopped
			// once and ridetype is reset, so the next ride starts its clip again.
			if(ridetype != 0){
				ridetype = 0;
				ride.Stop();
			}
		}
		
		
		// Vector3.Angle gives 0 to 180 degrees, and an angle between 30 and 150 means the wheel is
		// moving sideways rather than rolling along its forward axis. Example: velocity at 90
		// degrees to forward counts as a skid, while 10 or 170 degrees does not.
		float angle_wheel1 = Vector3.Angle(wheel1.rigidbody.velocity,wheel1.transform.forward);
		float angle_wheel2 = Vector3.Angle(wheel2.rigidbody.velocity,wheel2.transform.forward);
		
		// Either grounded wheel moving faster than 1 at a sideways angle keeps the skid going; the
		// clip starts only when it is not already playing, so it is not restarted every frame.
		if((wheel1.rigidbody.velocity.magnitude>1 && angle_wheel1>30f && angle_wheel1<150f && collision_check.w1) || (wheel2.rigidbody.velocity.magnitude>1 && angle_wheel2>30f && angle_wheel2<150f && collision_check.w2)){
			if(!skid.isPlaying)Play(skid,rs_wheel_skid);
		}else{
			if(skid.isPlaying)skid.Stop();
		}
	}
	
}
