using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rewind record. The newest snapshot comes off first, so popping rewinds the ride.
/// </summary>
public class Queue {
	private List<Frame> frames = new List<Frame>();
	
	public void Add(Quaternion s_rot, Quaternion c_rot, Vector3 s_pos, Vector3 c_pos, Vector3 v, Vector3 ang_v, bool follow_behind) {
		frames.Add(new Frame { s_rot = s_rot, c_rot = c_rot, s_pos = s_pos, c_pos = c_pos, v = v, ang_v = ang_v, follow_behind = follow_behind });
	}
	
	/// <summary>
	/// Removes and returns the newest snapshot, or null when there is none.
	/// </summary>
	public Frame Pop() {
		Frame top = Top();
		if (top != null)
			frames.RemoveAt(frames.Count - 1);
		return top;
	}
	
	public Frame Top() {
		return frames.Count == 0 ? null : frames[frames.Count - 1];
	}
}
