/*
 * Spawns the player's skateboard at scene start from the board number in UIGlobal, stores the
 * chosen park and board in PlayerPrefs, and spins the board's four wheels each frame. Awake picks
 * one of the prefab fields by skate_no range and textures the spawned board. It publishes the
 * board and its wheel transforms in static fields for other scripts, and sets boardtype and, for
 * some boards, the camera's follow flag. Start caches the board's rigidbody and transform, which
 * Update reads to turn board speed into wheel spin. When CourseGlobal.course is set, Awake stops
 * right after the asset cleanup and Update returns at once.
 */
using UnityEngine;

public class BoardManager : MonoBehaviour {
	public const int INDOOR_SKATE = 0;
	public const int TIDDLER_SKATE = 1;
	public const int SPECIAL_SKATE = 2;
	public const int MONTAIN_SKATE = 3;
	/// <summary>
	/// Set by Awake to one of the four constants above, according to the chosen board's range;
	/// since it is static, it keeps its previous value when Awake returns early.
	/// </summary>
	public static int boardtype;

	public Vector3 positon;
	public Object normal_skate;
	public Object fish_skate;
	public Object fish_skate2;
	public Object big_skate;
	public Object special_skate1;
	public Object special_skate2;
	public Object special_skate3;
	/// <summary>
	/// Static handles filled by Awake so other scripts, such as playback, can reach the spawned
	/// board and its wheels without a reference; each board load overwrites them.
	/// </summary>
	public static GameObject skate;
	public static Transform qianlun1;
	public static Transform qianlun2;
	public static Transform houlun1;
	public static Transform houlun2;

	private Rigidbody skate_rigidbody;
	private Transform skate_transform;
	/// <summary>
	/// Wheel spin rate in degrees per second, written by Update; it starts at zero.
	/// </summary>
	private float lun_v;

	void Awake() {
		// Frees unreferenced assets and runs a garbage collection before the new board is created.
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
		if (CourseGlobal.course)
			return;
		// Stores the current park and board choice in PlayerPrefs and writes it out straight away
		// with Save.
		PlayerPrefs.SetInt ("park_no", UIGlobal.park_no);
		PlayerPrefs.SetInt ("skate_no", UIGlobal.skate_no);
		PlayerPrefs.Save ();

		// Boards face world forward by default; park 1 turns them to face world left.
		Quaternion angle = Quaternion.LookRotation (Vector3.forward, Vector3.up);
		if (UIGlobal.park_no == 1)
			angle = Quaternion.LookRotation (Vector3.left, Vector3.up);
		Texture t;
		// Board numbers map to prefabs by range: up to 6 normal_skate, 7 to 8 fish_skate2, 9 to 11
		// fish_skate, 12 to 14 one special prefab each, and anything above 14 big_skate. Zero or
		// negative numbers fall into this first branch.
		if (UIGlobal.skate_no <= 6) {
			skate = (GameObject)Instantiate (normal_skate, positon, angle);
			skate.name = "skateboard";
			// GameObject.Find searches the whole scene by name, so each wheel name has to belong
			// to one active object, the one inside the board just instantiated.
			qianlun1 = GameObject.Find ("qianlun1").transform;
			qianlun2 = GameObject.Find ("qianlun2").transform;
			houlun1 = GameObject.Find ("houlun1").transform;
			houlun2 = GameObject.Find ("houlun2").transform;
			// The texture is loaded by board number, for example skate_no 3 loads the resource
			// named skate3, and the same texture is shared by the deck and all four wheels.
			t = (Texture)Resources.Load("skate" + UIGlobal.skate_no);
			skate.renderer.material.mainTexture = t;
			houlun2.renderer.material.mainTexture = t;
			houlun1.renderer.material.mainTexture = t;
			qianlun2.renderer.material.mainTexture = t;
			qianlun1.renderer.material.mainTexture = t;
			boardtype = INDOOR_SKATE;
		}
		else if (UIGlobal.skate_no <= 8) {
			skate = (GameObject)Instantiate (fish_skate2, positon, angle);
			skate.name = "skateboard";
			qianlun1 = GameObject.Find ("qianlun1").transform;
			qianlun2 = GameObject.Find ("qianlun2").transform;
			houlun1 = GameObject.Find ("houlun1").transform;
			houlun2 = GameObject.Find ("houlun2").transform;
			t = (Texture)Resources.Load("skate" + UIGlobal.skate_no);
			skate.renderer.material.mainTexture = t;
			houlun2.renderer.material.mainTexture = t;
			houlun1.renderer.material.mainTexture = t;
			qianlun2.renderer.material.mainTexture = t;
			qianlun1.renderer.material.mainTexture = t;
			// Rotate works in the board's local space here, turning it half a turn about its up
			// axis after spawning; the camera is also told not to follow from behind.
			skate.transform.Rotate(Vector3.up * 180);
			myCamera.follow_behind = false;
			boardtype = TIDDLER_SKATE;
		}	
		else if (UIGlobal.skate_no <= 11) {
			skate = (GameObject)Instantiate (fish_skate, positon, angle);
			skate.name = "skateboard";
			qianlun1 = GameObject.Find ("qianlun1").transform;
			qianlun2 = GameObject.Find ("qianlun2").transform;
			houlun1 = GameObject.Find ("houlun1").transform;
			houlun2 = GameObject.Find ("houlun2").transform;
			t = (Texture)Resources.Load("skate" + UIGlobal.skate_no);
			skate.renderer.material.mainTexture = t;
			houlun2.renderer.material.mainTexture = t;
			houlun1.renderer.material.mainTexture = t;
			qianlun2.renderer.material.mainTexture = t;
			qianlun1.renderer.material.mainTexture = t;
			skate.transform.Rotate(Vector3.up * 180);
			myCamera.follow_behind = false;
			boardtype = TIDDLER_SKATE;
		}
		else if (UIGlobal.skate_no == 12) {
			skate = (GameObject)Instantiate(special_skate1, positon, angle);
			skate.name = "skateboard";
			qianlun1 = GameObject.Find("qianlun1").transform;
			qianlun2 = GameObject.Find("qianlun2").transform;
			houlun1 = GameObject.Find("houlun1").transform;
			houlun2 = GameObject.Find("houlun2").transform;
			// Only the deck gets the texture for this board; its wheels keep their prefab
			// materials.
			skate.renderer.material.mainTexture = (Texture)Resources.Load("skate" + UIGlobal.skate_no);
			boardtype = SPECIAL_SKATE;
		}
		else if (UIGlobal.skate_no == 13) {
			skate = (GameObject)Instantiate(special_skate2, positon, angle);
			skate.name = "skateboard";
			qianlun1 = GameObject.Find("qianlun1").transform;
			qianlun2 = GameObject.Find("qianlun2").transform;
			houlun1 = GameObject.Find("houlun1").transform;
			houlun2 = GameObject.Find("houlun2").transform;
			t = (Texture)Resources.Load("skate" + UIGlobal.skate_no);
			skate.renderer.material.mainTexture = t;
			houlun2.renderer.material.mainTexture = t;
			houlun1.renderer.material.mainTexture = t;
			qianlun2.renderer.material.mainTexture = t;
			qianlun1.renderer.material.mainTexture = t;
			boardtype = SPECIAL_SKATE;
		}
		else if (UIGlobal.skate_no == 14) {
			skate = (GameObject)Instantiate(special_skate3, positon, angle);
			skate.name = "skateboard";
			qianlun1 = GameObject.Find("qianlun1").transform;
			qianlun2 = GameObject.Find("qianlun2").transform;
			houlun1 = GameObject.Find("houlun1").transform;
			houlun2 = GameObject.Find("houlun2").transform;
			t = (Texture)Resources.Load("skate" + UIGlobal.skate_no);
			skate.renderer.material.mainTexture = t;
			houlun2.renderer.material.mainTexture = t;
			houlun1.renderer.material.mainTexture = t;
			qianlun2.renderer.material.mainTexture = t;
			qianlun1.renderer.material.mainTexture = t;
			skate.transform.Rotate(Vector3.up * 180);
			myCamera.follow_behind = false;
			boardtype = SPECIAL_SKATE;
		}
		else {
			// Any number above 14 lands here; playback checks the same skate_no > 14 boundary to
			// move these wheels onto another layer.
			skate = (GameObject)Instantiate (big_skate, positon, angle);
			skate.name = "skateboard";
			qianlun1 = GameObject.Find ("qianlun1").transform;
			qianlun2 = GameObject.Find ("qianlun2").transform;
			houlun1 = GameObject.Find ("houlun1").transform;
			houlun2 = GameObject.Find ("houlun2").transform;
			t = (Texture)Resources.Load("skate" + UIGlobal.skate_no);
			skate.renderer.material.mainTexture = t;
			houlun2.renderer.material.mainTexture = t;
			houlun1.renderer.material.mainTexture = t;
			qianlun2.renderer.material.mainTexture = t;
			qianlun1.renderer.material.mainTexture = t;
			boardtype = MONTAIN_SKATE;
		}
	}

	// Use this for initialization
	void Start () {
		// Start runs after every Awake, so skate has already been spawned by this point; caching
		// avoids repeating these lookups in Update.
		skate_rigidbody = skate.rigidbody;
		skate_transform = skate.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (CourseGlobal.course)
			return;
		// While either wheel flag is set, wheel spin follows the board's speed, signed by whether it
		// moves along or against its facing, so rolling backward spins the wheels backward.
		if (collision_check.w1 || collision_check.w2) {
			if (Vector3.Dot (skate_rigidbody.velocity,skate_transform.forward) > 0)
				lun_v = skate_rigidbody.velocity.magnitude * 1000;
			else
				lun_v = -skate_rigidbody.velocity.magnitude * 1000;
		}
		else {
			// Without either flag the spin decays by 1% per frame, for example 1000 becomes about
			// 366 after 100 frames.
			lun_v *= 0.99f;
		}

		// Each wheel turns about its local x axis by lun_v times the frame time. At 2 m/s lun_v is
		// 2000, so at 60 frames per second each wheel turns about 33 degrees per frame.
		qianlun1.Rotate (Vector3.right * Time.deltaTime * lun_v);
		qianlun2.Rotate (Vector3.right * Time.deltaTime * lun_v);
		houlun1.Rotate (Vector3.right * Time.deltaTime * lun_v);
		houlun2.Rotate (Vector3.right * Time.deltaTime * lun_v);
	}
}
