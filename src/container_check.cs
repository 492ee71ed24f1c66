/*
 * Keeps the static on flag true while any collider is inside this trigger and clears it on exit.
 */
using UnityEngine;

public class container_check : MonoBehaviour {
	
	public static bool on = false;
	
	void OnTriggerEnter(Collider collider) {
		on = true;
		
	}
	
	void OnTriggerStay(Collider collider) {
		on = true;
		
	}
	
	void OnTriggerExit(Collider collider) {
		on = false;
		
	}
}
