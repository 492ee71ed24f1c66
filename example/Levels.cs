using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part: makes each level's objects in code, with the names, components and links
/// that the game's scripts Find or use, as the editor's scenes would hold them.
/// </summary>
public static class Levels
{
	public const string first = "main";
	/// <summary>
	/// These names come from MusicPlayer, so the material checks recognise each ground strip by the
	/// name of the object a wheel touches.
	/// </summary>
	private static string[] surfaces = { MusicPlayer.name_concrete, MusicPlayer.name_wood, MusicPlayer.name_grass, MusicPlayer.name_metal, MusicPlayer.name_blue, MusicPlayer.name_blackgreen };

	public static void Register()
	{
		Application.RegisterLevel(first, () => {
			Info();
			// The billing object waits inactive until GameController has reached the activity.
			GameObject billing = new GameObject("billing");
			billing.AddComponent<BillingManager>();
			billing.active = false;
			new GameObject("GameController").AddComponent<GameController>().billingManager = billing;
		});
		Application.RegisterLevel("loading", () => new GameObject("loading").AddComponent<loading>());
		Application.RegisterLevel("home", Info);
		for (int stage = 1; stage <= 8; stage++)
		{
			// A C# for variable is shared by all passes of the loop, so capturing stage directly
			// would leave every lambda reading 9 after the loop ends. The copy gives each park its
			// own number.
			int park = stage;
			Application.RegisterLevel("park" + park, () => Park(park));
		}
	}

	private static void Info()
	{
		GameObject text = new GameObject("info");
		text.AddComponent<GUIText>();
		text.AddComponent<info>();
	}

	/// <summary>Park level N is stage N of the missions.</summary>
	private static void Park(int stage)
	{
		// Set before any object is made, because the park's scripts and the coin count below read
		// the stage from it.
		Global.sence_no = stage;
		Info();
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 2, -5);
		GameObject rewindCamera = new GameObject("playback_camera");
		// The rewind camera starts off; playback gets it through pCamera and switches it as
		// needed.
		rewindCamera.active = false;

		Transform ground = new GameObject("park").transform;
		for (int i = 0; i < surfaces.Length; i++)
			Box(surfaces[i], ground, new Vector3(i * 20 - 50, -1, 0), new Vector3(20, 1, 200));
		Box("wall", ground, new Vector3(0, 0, 10), new Vector3(40, 10, 1));
		Box("container", ground, new Vector3(30, 0, 0), new Vector3(4, 4, 10)).AddComponent<container_check>();
		Box("siderosphere", ground, new Vector3(-30, 0, 0), new Vector3(4, 4, 4)).AddComponent<siderosphere>();
		for (int no = 0; no < 3; no++)
			Box("waypoint" + no, ground, new Vector3(no * 10 - 10, 0, -20), new Vector3(2, 4, 2)).AddComponent<waypoint>().no = no;
		new GameObject("shine").AddComponent<shine>();

		BoardManager boards = new GameObject("BoardManager").AddComponent<BoardManager>();
		boards.positon = new Vector3(0, 0.5f, 0);
		boards.normal_skate = Board("normal_skate");
		boards.fish_skate = Board("fish_skate");
		boards.fish_skate2 = Board("fish_skate2");
		boards.big_skate = Board("big_skate");
		boards.special_skate1 = Board("special_skate1");
		boards.special_skate2 = Board("special_skate2");
		boards.special_skate3 = Board("special_skate3");

		MusicPlayer music = new GameObject("MusicPlayer").AddComponent<MusicPlayer>();
		// Every public AudioClip field gets a clip named after the field, and every public
		// AudioSource field gets a source on a new object of that name. A clip that MusicPlayer
		// adds later is filled in without a change here.
		foreach (FieldInfo f in typeof(MusicPlayer).GetFields())
		{
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(music, new AudioClip(f.Name));
			else if (f.FieldType == typeof(AudioSource))
				f.SetValue(music, new GameObject(f.Name).AddComponent<AudioSource>());
		}
		new GameObject("audio_background").AddComponent<AudioSource>();

		GameObject button = new GameObject("playback");
		button.AddComponent<GUITexture>().pixelInset = new Rect(400, 20, 60, 60);
		button.AddComponent<playback>().pCamera = rewindCamera;

		GameObject missions = new GameObject("mission_controller");
		missions.AddComponent<mission_controller>();
		// One coin per count in mark.num for this stage, placed 3 apart along x (3, 6, 9, ...).
		// Each has a sphere collider and a renderer, under mission_controller.
		for (int i = 1; i <= mark.num[stage]; i++)
		{
			GameObject coin = Box("mark" + i, missions.transform, new Vector3(i * 3, 0.5f, 5), new Vector3(1, 1, 1));
			coin.collider.sphere = true;
			coin.AddComponent<Renderer>();
			coin.AddComponent<mark>();
		}
		GameObject pointer = new GameObject("scan");
		pointer.transform.parent = missions.transform;
		pointer.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 40, 40);
		pointer.AddComponent<scan>().scantext = new GameObject("scantext");
	}

	private static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size)
	{
		GameObject box = new GameObject(name);
		box.transform.parent = parent;
		box.transform.position = position;
		// Every box gets a collider of the given size centred on the given position, and the box
		// is returned so that callers can add their own script.
		box.AddComponent<Collider>().size = size;
		return box;
	}

	/// <summary>
	/// A board prefab: the deck, the four wheels that spin, and wheel1/wheel2 that touch the ground.
	/// The deck's own collider is off, so the tunnelling guard's rays meet only the wheels of the board.
	/// </summary>
	private static GameObject Board(string name)
	{
		GameObject board = new GameObject(name);
		board.AddComponent<Renderer>();
		board.AddComponent<Rigidbody>();
		Collider deck = board.AddComponent<Collider>();
		deck.size = new Vector3(0.5f, 0.5f, 1.6f);
		deck.enabled = false;
		board.AddComponent<DontGoThroughThings>();
		foreach (string name_spin in new string[] { "qianlun1", "qianlun2", "houlun1", "houlun2" })
		{
			GameObject spin = new GameObject(name_spin);
			spin.transform.parent = board.transform;
			spin.AddComponent<Renderer>();
		}
		for (int i = 1; i <= 2; i++)
		{
			// Front wheel1 at z = 0.6 and rear wheel2 at z = -0.6. collision_check tells them
			// apart by the name wheel1, so these names must stay as they are.
			GameObject wheel = Box("wheel" + i, board.transform, new Vector3(0, -0.2f, i == 1 ? 0.6f : -0.6f), new Vector3(0.3f, 0.2f, 0.2f));
			wheel.AddComponent<Rigidbody>();
			wheel.AddComponent<collision_check>();
			if (i == 1)
				wheel.AddComponent<material_check_wheel1>();
			else
				wheel.AddComponent<material_check_wheel2>();
		}
		// MakePrefab takes the board and all its children out of the scene; until then they never
		// Wake, because building is set.
		return board.MakePrefab();
	}
}
