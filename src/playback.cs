/*
 * Records the board and camera state each frame and lets the player scrub back through it while
 * holding a GUITexture button, then resumes physics from the frame reached. LateUpdate drives
 * everything: touching the button calls pause, and holding it pops stored frames and writes them
 * onto the board, the main camera and pCamera. Releasing the button or touching elsewhere calls
 * goon. pause makes the board and wheel rigidbodies kinematic so the written transforms stick, and
 * goon undoes that and restores the stored velocities.
 */
using UnityEngine;
using System.Collections;

public class playback : MonoBehaviour {
	public static bool playbacking = false;

	private GameObject skateboard;
	private GameObject wheel1;
	private GameObject wheel2;
	private Queue queue;
	/// <summary>
	/// Frames left until the next sample; counting down from 1 and resetting to 1 records one
	/// sample per eligible frame, and a larger reset value would sample less often.
	/// </summary>
	private int count = 1;
	/// <summary>
	/// Set only by pause(true); while set, LateUpdate neither records nor reacts to touches until
	/// goon clears it.
	/// </summary>
	public bool pausing;
	public static playback instance;
	public GameObject pCamera;
	/// <summary>
	/// The frame last shown during playback, whose velocities goon applies when physics resumes.
	/// </summary>
	private Frame stat;

	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		queue = new Queue();
		// Found by name, so this relies on BoardManager having spawned and named the board in its
		// Awake.
		skateboard = GameObject.Find ("skateboard");
		wheel1 = GameObject.Find ("wheel1");
		wheel2 = GameObject.Find ("wheel2");
	}
	
	// Called once per frame, after Update
	void LateUpdate () {
		if (pausing)
			return;
		if (Input.touchCount > 0) {
			// Only the first touch is tested against this object's GUITexture.
			if (guiTexture.HitTest (Input.GetTouch (0).position)) {
				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					pause(false);
				} 
				else if (Input.GetTouch (0).phase == TouchPhase.Stationary || Input.GetTouch (0).phase == TouchPhase.Moved) {
					if (playbacking) {
						// Each held frame applies the next popped state; a null result leaves the
						// scene at the last applied state.
						stat = queue.Pop ();
						if (stat != null) {
							skateboard.transform.rotation = stat.s_rot;
							Camera.main.transform.rotation = stat.c_rot;
							skateboard.transform.position = stat.s_pos;
							Camera.main.transform.position = stat.c_pos;
							// pCamera copies the main camera so the view during playback matches
							// the recorded one.
							pCamera.transform.position = Camera.main.transform.position;
							pCamera.transform.rotation = Camera.main.transform.rotation;
						}
					}
				}
				else if (Input.GetTouch (0).phase == TouchPhase.Ended || Input.GetTouch (0).phase == TouchPhase.Canceled) {
					if (playbacking)
						goon();
				}
			}
			else {
				if (playbacking)
					goon();
				// A touch outside the button counts as normal play, so recording goes on.
				count--;
				if (count == 0) {
					queue.Add (skateboard.transform.rotation, Camera.main.transform.rotation, 
					           skateboard.transform.position, Camera.main.transform.position, 
					           skateboard.rigidbody.velocity, skateboard.rigidbody.angularVelocity, myCamera.follow_behind);
					count = 1;
				}

			}
		}
		else {
			if (playbacking)
				goon();
			count--;
			if (count == 0) {
				queue.Add (skateboard.transform.rotation, Camera.main.transform.rotation, 
				           skateboard.transform.position, Camera.main.transform.position, 
				           skateboard.rigidbody.velocity, skateboard.rigidbody.angularVelocity, myCamera.follow_behind);
				count = 1;
			}
		}
	}

	public void pause(bool outcall) {
		if (outcall)
			pausing = true;
		else {
			// Only the touch path switches on pCamera and moves the board to layer 15; an outside
			// call just sets pausing.
			pCamera.active = true;
			BoardManager.skate.layer = 15;
			if (UIGlobal.skate_no > 14) {
				BoardManager.qianlun1.gameObject.layer = 15;
				BoardManager.qianlun2.gameObject.layer = 15;
				BoardManager.houlun1.gameObject.layer = 15;
				BoardManager.houlun2.gameObject.layer = 15;
			}
		}
		playbacking = true;
		// The top frame becomes the state goon restores from if the player releases before any
		// frame is popped.
		stat = queue.Top ();
		skateboard.rigidbody.velocity = Vector3.zero;
		skateboard.rigidbody.angularVelocity = Vector3.zero;
		skateboard.rigidbody.useGravity = false;
		wheel1.rigidbody.useGravity = false;
		wheel2.rigidbody.useGravity = false;
		// Kinematic bodies ignore forces, so the positions written while scrubbing are not moved
		// by physics.
		skateboard.rigidbody.isKinematic = true;
		wheel1.rigidbody.isKinematic = true;
		wheel2.rigidbody.isKinematic = true;
	}

	public void goon() {
		pCamera.active = false;
		BoardManager.skate.layer = 0;
		if (UIGlobal.skate_no > 14) {
			BoardManager.qianlun1.gameObject.layer = 0;
			BoardManager.qianlun2.gameObject.layer = 0;
			BoardManager.houlun1.gameObject.layer = 0;
			BoardManager.houlun2.gameObject.layer = 0;
		}
		pausing = false;
		skateboard.rigidbody.useGravity = true;
		wheel1.rigidbody.useGravity = true;
		wheel2.rigidbody.useGravity = true;
		skateboard.rigidbody.isKinematic = false;
		wheel1.rigidbody.isKinematic = false;
		wheel2.rigidbody.isKinematic = false;
		// Velocities come from the last shown frame, so the board carries on moving as it did at
		// that point; the camera follow flag is restored too, except when CourseManager.step is
		// 10.
		if (stat != null) {
			skateboard.rigidbody.velocity = stat.v;
			skateboard.rigidbody.angularVelocity = stat.ang_v;
			if (CourseManager.step != 10)
				myCamera.follow_behind = stat.follow_behind;
		}
		playbacking = false;
	}
}
