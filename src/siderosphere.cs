/*
 * Sets the static cross flag when something enters this trigger and clears it again after eleven
 * grounded frames counted from the latest entry.
 */
using UnityEngine;

public class siderosphere : MonoBehaviour {
	public static bool cross = false;
	private int frame = 10;
	
	void Update(){
		if(cross && !collision_check.air){
			frame--;
		}
		if(frame<0){
			cross = false;
		}
	}
	
	void OnTriggerEnter(Collider collider) {
		cross = true;
		frame = 10;
	}
}
