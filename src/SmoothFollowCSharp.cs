using UnityEngine;

// This camera smoothes out rotation around the y-axis and height.
// Horizontal Distance to the target is always fixed.

// There are many different ways to smooth the rotation but doing it this way gives you a lot of control over how the camera behaves.

// For every of those smoothed values we calculate the wanted value and the current value.
// Then we smooth it using the Lerp function.
// Then we apply the smoothed values to the transform's position.

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollowCSharp : MonoBehaviour {
	// The target we are following
	public Transform target;
	
	public float rotationOffset;
	public float heightOffset;
	
	public float oldRotationOffset;
	public float oldHeightOffset;
	
	public float oldHeight = 5.0f;
    public float oldDistance = 10.0f;
    public float oldRotationDamping = 3.0f;
	public float oldHeightDamping = 2.0f;
	
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	public float verticalHeight = 0;
	
	private Vector3 velocity = Vector3.zero;
	private float cVel = 0.0f;
	private float time = 0.5f;

	// Place the script in the Camera-Control group in the component menu

	// Every *Update function is called every frame, if the script is enabled.
	// Update is called after all Update functions have been called.
	void Start()
	{
		// The target is always replaced here by the object tagged "Truck", so a target set in the
		// Inspector does not survive Start.
		target = GameObject.FindGameObjectWithTag("Truck").transform;
		// These copies keep the starting settings so that Reset can restore them after other code
		// changes the offsets, height, distance or damping.
		oldRotationOffset = rotationOffset;
		oldHeightOffset = heightOffset;
		oldHeight = height;
        oldDistance = distance;
        oldRotationDamping = rotationDamping;
        oldHeightDamping = heightDamping;
	}
	
	public void Reset()
	{
		rotationOffset = oldRotationOffset;
		heightOffset = oldHeightOffset;
		height = oldHeight;
        distance = oldDistance;
        rotationDamping = oldRotationDamping;
        heightDamping = oldHeightDamping;
	}
	
	void LateUpdate() {
		// Early out if we don't have a target
		
		if (!target)
			return;
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y + rotationOffset;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// SmoothDampAngle takes the short way across the 0/360 wrap. cVel carries the angular
		// speed from one frame to the next, so it must persist between frames.
		currentRotationAngle = Mathf.SmoothDampAngle(currentRotationAngle, wantedRotationAngle, ref cVel, time);
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// The position is rebuilt from the target each frame, so the horizontal distance is always
		// exactly `distance`. Only the angle and the height lag behind.
		transform.position = target.position;
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		
		// verticalHeight lifts the look-at point above the target's pivot.
		transform.LookAt(new Vector3(target.position.x, target.position.y + verticalHeight, target.position.z));
	}
}
