/*
 * Clears the current score, mark count and multiplier, frees unused assets and then loads the
 * scene named by Global.load_name asynchronously. The first time this object is destroyed while
 * the target is home, it blocks for whatever is left of a static countdown.
 */
using UnityEngine;
using System.Collections;
public class loading : MonoBehaviour {
	public static float time = 5f;
	AsyncOperation  async;  
	
	private static bool flag = true;
	// Use this for initialization
	void Start () {
		if(page_controller.feature){
			page_controller.feature = !page_controller.feature;
			if(GameController.currentActivity != null){
				GameController.currentActivity.Call("internalHideFeatureView");
				
			}
			
		}
		
		Global.current_mark_count = 0;
		Global.current_score = 0;
		Global.multiple = 1;
		mark._init = false;
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
		StartCoroutine(myloading());
	}
	
	void Update() {
		time -= Time.deltaTime ;
	}
	
	void OnDestroy(){
		if(flag && time>0 && Global.load_name == "home"){
			flag = false;
			// time starts at 5 seconds and shrinks every Update. For example, 1.5 seconds left
			// means a 1500 ms sleep on the main thread. Because flag is static, only the first
			// destruction can sleep.
			System.Threading.Thread.Sleep((int)(time*1000f));
			
		}
		flag = false;
	}
	
	
	IEnumerator myloading(){
		async = Application.LoadLevelAsync(Global.load_name);  
		yield return async;  
	}
	
}
