using UnityEngine;

public class SmoothFollowMainMenu : MonoBehaviour 
{
	void Start()
	{
		localHeight = height;
	}
	public Transform[] target;
	public float distance = 20.0f;
	public float height = 12.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	private int lerpSpeed = 8;
	int targetIndex = 0;
	public int minFactor = 10;
	public float Speed = 5.0f;
	public float targetSwitchTime = 5.0f;
	float switchTime = 0.0f;
	public float localHeight = 0.0f;

	/// <summary>
	/// Cycles targets on a timer: with 3 targets and 5 seconds, the index goes 0, 1, 2, 0. target
	/// must not be empty.
	/// </summary>
	void Update() {
		switchTime += Time.deltaTime;
		if (switchTime >= targetSwitchTime) {
			switchTime =0.0f;
			targetIndex = (targetIndex + 1) % target.Length;
		}
	}

	public Transform extraTarget;

	/// <summary>
	/// Runs after Update, so the camera reads the target's position after it has moved this frame.
	/// </summary>
	void LateUpdate () {

		if (!target[targetIndex])
			return;
		
		float wantedRotationAngle = target[targetIndex].eulerAngles.y;
		float wantedHeight = target[targetIndex].position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		// Smoothly rotate the current rotation type to the target rotation
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Smoothly modify the height to a desired target height
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		transform.position = target[targetIndex].position;
		
		// Convert the angle into a rotation, by which we then reposition our camera to track the target car.
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		// Places the camera distance units behind the target along the eased yaw; yaw 0 and
		// distance 20 gives 20 units toward -z.
		transform.position -= currentRotation * Vector3.forward * distance;
		// Setting the current height to occur within the setup lines, as it is necessary to maintain our height above the current position.
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
		
		transform.LookAt(target[targetIndex]);
	}

	public void switchTarget(){
	
		// Only replaces slot 0; the other targets stay in the cycle.
		target [0] = extraTarget;
	}
}
