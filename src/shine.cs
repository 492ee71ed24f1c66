/*
 * Spins this object about its local forward axis by an amount scaled by frame time on every frame.
 */
using UnityEngine;

public class shine : MonoBehaviour {
	private Transform _transform;
	
	void Start () {
		_transform = transform;
	}
	
	void Update () {
		_transform.RotateAroundLocal(Vector3.forward,Time.deltaTime*3f);
	}
}
