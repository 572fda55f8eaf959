/*
 * Steers a chase-camera rig each physics step: the tracker is snapped onto the target point, then
 * yawed in proportion to the rigidbody's yaw rate. The pivot is placed once in Start as a height
 * and distance offset from the tracker, so it turns with the tracker.
 */
using UnityEngine;

public class AxesCameraSmoothFollow : MonoBehaviour
{
	public Rigidbody targetRigidBody;
	public Transform trackerTarget;
	public Transform tracker;
    public Transform pivot;
	
	[Header("TRACKER MOVEMENT")]
	public float maxAngleDisplacement = 40;
	public float maxAngularVelocity = 60;
	
	[Header("PIVOT MOVEMENT")]
	public float cameraHeight = -2;
	public float cameraDistance = -6;
	
	private Vector3 m_smoothLastPos;
	private Vector3 m_smoothVelocity;
	

	void Start() 
	{
		Initialize();
	}
	
	void FixedUpdate()
    {
		RepositionTracker();
		DoSmoothFollow();
	}
	
	void Initialize()
	{
		ResetSmoothFollow();
	}
	
	void ResetSmoothFollow()
	{
		this.transform.localPosition = Vector3.zero;
		this.transform.localEulerAngles = Vector3.zero;
		tracker.position = trackerTarget.position;
		tracker.localEulerAngles = Vector3.zero;
		pivot.localPosition = new Vector3(tracker.localPosition.x, tracker.localPosition.y + cameraHeight, tracker.localPosition.z + cameraDistance);
		pivot.localEulerAngles = Vector3.zero;
	}
	
	void RepositionTracker()
	{
		tracker.position = trackerTarget.position;
	}
	
	void DoSmoothFollow()
	{
		// InverseLerp clamps to 0..1, so with maxAngularVelocity 60 a yaw rate of 30 gives 0.75,
		// and Lerp then yields 20 of the 40 degrees; zero yaw rate gives 0 degrees.
		float positiveAngularVel = Mathf.InverseLerp(-maxAngularVelocity, maxAngularVelocity, targetRigidBody.angularVelocity.y);
		float currentDisplacement = Mathf.Lerp(-maxAngleDisplacement, maxAngleDisplacement, positiveAngularVel);
		
		Vector3 newEuler = tracker.localEulerAngles;
		tracker.localEulerAngles = new Vector3(newEuler.x, currentDisplacement, 0);
	}
}
