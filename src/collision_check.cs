using UnityEngine;

/// <summary>
/// Sits on the board's wheel1 and wheel2. A collision that begins on a wheel sets that wheel's
/// flag and one that ends clears it; air is true while neither wheel touches anything.
/// </summary>
public class collision_check : MonoBehaviour {
	private static string name_wheel1 = "wheel1";
	public static bool w1 = false;
	public static bool w2 = false;
	public static bool air = true;
	
	void OnCollisionEnter(Collision collision) {
		touch(true);
	}
	
	void OnCollisionExit(Collision collision) {
		touch(false);
	}
	
	private void touch(bool on) {
		if (name == name_wheel1) {
			w1 = on;
		} else {
			w2 = on;
		}
		air = !w1 && !w2;
	}
}
