/*
 * Manages collectible markers named mark1, mark2 and so on. init finds them once per scene and
 * hides them, using a shared static array. createOne then shows the marker indexed by
 * mission_controller.mark_num as live. Each marker spins, and its first trigger entry hides the
 * live marker and notifies mission_controller.
 */
using UnityEngine;

public class mark : MonoBehaviour {
	private static string name_mark = "mark";
	private static GameObject[] marks = new GameObject[20];
	public static bool _init = false;
	/// <summary>
	/// Number of markers init looks up for each Global.sence_no, with index 0 meaning none; each
	/// value must stay within the 20 slots of marks.
	/// </summary>
	public static int[] num = new int[]{0,10,10,10,20,20,20,12,14};
	
	public static GameObject live;
	
	private mission_controller script_mission_controller;
	private Transform _transform;
	public bool mylock = false;
	
	private static void init(){
		if(_init)return;
		_init = true;
		// Marker names are 1-based: slot 0 holds mark1 and slot 19 would hold mark20.
		for(int i=0;i<num[Global.sence_no];i++){
			marks[i] = GameObject.Find(name_mark+(i+1).ToString());
			marks[i].SetActiveRecursively(false);
		}
	}
	
	/// <summary>
    /// 执行一次
    /// </summary>
    public static void createOne(){
		init();
		// Requires mark_num to be below the count for the current scene, or the slot is still
		// null.
		live = marks[mission_controller.mark_num];
		
		live.SetActiveRecursively(true);
		live.renderer.enabled = true;
		live.collider.enabled = true;
		live.GetComponent<mark>().mylock = false;
		scan.instance.gameObject.active = true;
    }
	// Use this for initialization
	void Start () {
		script_mission_controller = GameObject.Find("mission_controller").GetComponent<mission_controller>();
		_transform = transform;
		init();
	}
	
	// Update is called once per frame
	void Update () {
		_transform.Rotate(Vector3.up*Time.deltaTime*100);
	}
	
	void OnTriggerEnter(Collider collider) {
		// mylock stops a second trigger entry from counting the same marker again; createOne
		// clears it when a marker is shown.
		if(mylock)return;
		mylock = true;
		live.renderer.enabled = false;
		live.collider.enabled = false;
		
		script_mission_controller.response_mark_eaten();
		
	}
}
