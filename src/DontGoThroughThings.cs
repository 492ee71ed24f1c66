using UnityEngine;

/// <summary>
/// Improves Physics interaction reliability by predicting collision between rigidbodies with low interpolation
/// and continuous collision detection enabled.  Collisions are predicted using a raycast in a similar manner
/// to the separating axis theorem. This function provides a more continuous collision detection method than
/// simply using a sphere collider on a fast moving object. Use it on GameObjects you feel are important to be
/// accurate, but not those that are either slow moving, or needlessly raycasting against terrain.<br />
/// 
/// Best used on GameObjects with a <see cref="Rigidbody"/> and <see cref="SphereCollider"/> attached.
/// </summary>
public class DontGoThroughThings : MonoBehaviour {
	/// <summary>
	/// Half the smallest extent of the attached collider.
	/// </summary>
	private float minimumExtent;

	/// <summary>
	/// The minimum extent minus <see cref="skinWidth"/>
	/// </summary>
	private float partialExtent;

	/// <summary>
	/// The squared minimum extent, useful for raycasting against in <see cref="FixedUpdate"/>
	/// </summary>
	private float sqrMinimumExtent;

	/// <summary>
	/// Cache of last <see cref="FixedUpdate"/> position
	/// </summary>
	private Vector3 previousPosition;

	/// <summary>
	/// Reference to self to save numerous calls to <see cref="GetComponent"/>
	/// in particular, <see cref="SphereCollider"/>, <see cref="CapsuleCollider"/>,
	/// and <see cref="BoxCollider"/> types.
	/// </summary>
	private Rigidbody myRigidbody;

	/// <summary>
	/// Cached reference to self to reduce calls to <see cref="GameObject"/> when
	/// calling <see cref="Transform"/> functions and properties.
	/// </summary>
	private Transform _transform;
	
	/// <summary>
	/// The amount of skin width to modify the incoming <see cref="minimumExtent"/>
	/// by when determining <see cref="partialExtent"/>
	/// </summary>
	public float skinWidth = 0.1f;

	/// <summary>
	/// Prepare variables for use in <see cref="FixedUpdate"/>
	/// </summary>
	void Awake() {
		// get references 
		_transform = transform;
		
		// initialize previous to current position
		previousPosition = transform.position;
		
		// find minimum extent of collider
		minimumExtent = Mathf.Min(Mathf.Min(collider.bounds.extents.x, collider.bounds.extents.y), collider.bounds.extents.z)*1.2f;
		
		// calculate partial extent by subtracting skin width
		partialExtent = minimumExtent * (1.0f - skinWidth);
		
		// store squared
		sqrMinimumExtent = minimumExtent*minimumExtent;
	}
	
	/// <summary>
	/// This is true only on the object named "skateboard", which is moved directly; any other
	/// object moves its parent instead.
	/// </summary>
	private bool body;
	private static string name_skateboard = "skateboard";
	void Start () {
		body = (name == name_skateboard);
	}
	
	/// <summary>
	/// Called at a fixed interval, <see cref="DontGoThroughThings"/> utilizes this
	/// to check for high velocity collision between frames.
	/// </summary>
	void FixedUpdate() {
		// have we moved more than our minimum extent?
		Vector3 movementThisStep = _transform.position - previousPosition;
		float movementSqrMagnitude = movementThisStep.sqrMagnitude;
		
		// The check runs only when the step exceeds the collider's minimum extent. For example,
		// extents 0.5 give a minimum extent of 0.6, so the threshold is 0.36 squared, about 0.6
		// units.
		if (movementSqrMagnitude > sqrMinimumExtent) {
			float movementMagnitude = Mathf.Sqrt(movementSqrMagnitude);
			RaycastHit hitInfo;
			
			// check for collisions and exclude self
			if (Physics.Raycast(previousPosition, movementThisStep, out hitInfo, movementMagnitude+minimumExtent) && 
				hitInfo.collider.transform.parent.name != name_skateboard)
			{
				if(body){
					// The body is placed partialExtent short of the hit along the step. With
					// skinWidth 0.1 and an extent of 0.6, that is 0.54 back from the hit point.
					_transform.position = hitInfo.point - (movementThisStep/movementMagnitude) * partialExtent;
				}else{
					// The parent is shifted by the same correction, so the whole rig moves
					// together and this child keeps its offset.
					_transform.parent.position += (hitInfo.point - (movementThisStep/movementMagnitude) * partialExtent) - _transform.position;
				}
			}
		}

		// This is stored after any correction, so the next step is measured from the corrected
		// position.
		previousPosition = _transform.position;
	}
}
