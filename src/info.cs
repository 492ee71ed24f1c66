using UnityEngine;

public class info : MonoBehaviour {
	
	public static info instance;
	
	// Use this for initialization
	void Start () {
		// This stays null until Start runs. scan reads it from its own Update.
		instance = this;
	}
}
