using UnityEngine;

[DisallowMultipleComponent]
public class CameraControlFlat : MonoBehaviour
{
	Transform tr;
	Camera cam;
	
	public VehicleParent vp;
	
	public Transform target; //Who To Look At
	public Rigidbody targetBody;
	public float height; //Height Of The Camera
	public float distance; //Closeness To The Target
	
	//Inputs
	float xInput;
	float yInput;
	
	Vector3 lookDir;
	float smoothYRot;
    Transform lookObj;
	
	Vector3 forwardLook;
	Vector3 upLook;
	
	Vector3 targetForward;
	Vector3 targetUp;
	
	[Tooltip("How Smooth The Camera Should be")]
	[Range(0, 1)] public float followSmoothness = 0.05f;
	[Tooltip("How Smooth The LookDir Should be")]
	[Range(0, 1)] public float lookDirSmoothness = 0.1f;
	[Tooltip("Should the camera stay flat? (Local y-axis always points up)")]
	public bool stayFlat = false;
	[Tooltip("How Smooth The RootY Should be")]
	[Range(0, 1)] public float rootYSmoothness = 0.02f;
	[Tooltip("Mask for which objects will be checked in between the camera and target vehicle")]
	public LayerMask castMask;

    bool initialized = false; //Check if this camera is initialized
	
	void Start()
	{
		tr = transform;
		cam = GetComponent<Camera>();
		
		Initialize();
	}
	
	//Initiailize the camera to focus on a target
	public void Initialize()
	{
		if(!lookObj)
        {
            GameObject camLooker = new GameObject("Camera Looker");
            lookObj = camLooker.transform;
        }
		
		// FixedUpdate calls this only until a target has been initialized, so the
		// offsets are applied once.
		if(target)
		{
            distance += vp.cameraDistanceChange;
            height += vp.cameraHeightChange;
			//Store Starting Forward And Up Directions To Ensure Smooth Transition At Start
            forwardLook = target.forward;
			upLook = target.up;
			
			initialized = true;
		}
	}

    void FixedUpdate()
    {
        if (target && targetBody && target.gameObject.activeSelf)
        {
			
            // Lerp factor scaled by the time factor so the smoothing stays the same when the
            // physics rate changes.
            forwardLook = Vector3.Lerp(forwardLook, target.forward, followSmoothness * TimeMaster.inverseFixedTimeFactor);

            lookObj.rotation = Quaternion.LookRotation(forwardLook, upLook);
            lookObj.position = target.position;
			
			//Save look direction separately in case it will be modified
			Vector3 localLookAddVector = lookDir-new Vector3(Mathf.Sin(smoothYRot), 0, Mathf.Cos(smoothYRot))*Mathf.Abs(smoothYRot)*0.2f;
			Vector3 localLookDir = localLookAddVector.normalized;
            //Find look direction in world space
			Vector3 lookDirection = lookObj.TransformDirection(localLookDir);
			
			//Move Towards the position of the target
            Vector3 lookPosition = lookObj.TransformPoint(-localLookDir * distance - localLookDir * Mathf.Min(targetBody.velocity.magnitude * followSmoothness, 2.0f) + new Vector3(0f, height, 0f));

            tr.position = lookPosition;

			//Make look target direction
            tr.rotation = Quaternion.LookRotation(lookDirection, lookObj.up);
        }
        else if (!initialized)
        {
            Initialize();
        }

        // Runs after the rotation has been set, so the final facing always points straight at the
        // target.
        if (target != null)
        {
			base.transform.LookAt(target);
		}
	}
	
	//Update the input from the controller script
	public void SetInput(float x, float y)
	{
		xInput = x;
		yInput = y;
	}
	
	
	/// <summary>
	/// The helper object is not a child of this camera, so it is deleted here by hand.
	/// </summary>
	void OnDestroy()
	{
		//Delete the camera looker upon destroying this object
		if(lookObj)
			Destroy(lookObj.gameObject);
	}
    
}
