using UnityEngine;

/// <summary>
/// Sits on wheel1 and classifies the surface it last touched by the name of that object.
/// </summary>
public class material_check_wheel1 : MonoBehaviour {
	public static bool wood = false;
	public static bool grass = false;
	
	void OnCollisionEnter(Collision collision) {
		wood = MusicPlayer.isWood(collision.gameObject.name);
		grass = MusicPlayer.isGrass(collision.gameObject.name);
	}
}
