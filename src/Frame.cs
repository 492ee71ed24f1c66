using UnityEngine;

/// <summary>
/// One recorded snapshot of the ride: board and camera placement, board motion and camera mode.
/// </summary>
public class Frame {
	public Quaternion s_rot;
	public Quaternion c_rot;
	public Vector3 s_pos;
	public Vector3 c_pos;
	public Vector3 v;
	public Vector3 ang_v;
	public bool follow_behind;
}
