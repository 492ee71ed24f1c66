using UnityEngine;

/// <summary>
/// Sits on wheel2 and tells whether the surface it last touched is wood.
/// </summary>
public class material_check_wheel2 : MonoBehaviour {
	public static bool wood = false;
	
	void OnCollisionEnter(Collision collision) {
		wood = MusicPlayer.isWood(collision.gameObject.name);
	}
}
