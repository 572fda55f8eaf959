/*
 * Runs a free-view camera mode. Initialize or InitializeAndMove swaps the main camera for the
 * orbiting free-view camera, copies the start pose and field of view, then animates the camera to
 * a destination. Update keeps the camera turning smoothly towards targetToLook. The screenshot
 * methods turn off touch input while the preview is shown and turn it back on when the shot is
 * saved or cancelled. FinalizeCamera hands the view back through CameraTransition.
 */
using UnityEngine;
using System.Collections;

public class GUIPnFreeView : MonoBehaviour 
{
	public RotateAround freeViewCamera;
	public GameObject[] elementsToDisable;

	public ScreenshotLogic screenshotLogic;
	public UIWidget screenshotPreview, wdFreeViewElements;
    
	private Camera mainCamera;
	private UIWidget wdBackbutton;
	
	// Camera
	public Transform targetToLook;
	public Transform toTransform;
	public Transform cameraOriginTransform;
	public AnimationCurve curve;
	public float speedSmooth = 0.5f;
	public float animationTime = 0.6f;

	void Awake() 
	{
		// The camera is cached here because Camera.main only finds active cameras, and Initialize
		// deactivates this one.
		mainCamera = Camera.main;		
	}
	void OnEnable()
	{
		Singleton<ManagerAds>.instance.HideAdBanner();
	}

	void OnDisable()
	{
	}

	public void ActiveFreeView()
	{
		wdFreeViewElements.gameObject.SetActive(true);
	}
	
    public void TakeScreenshot()
	{       
      // Passes EnableScreenshotPreview as the callback that opens the preview.
      screenshotLogic.TakeScreensShoot(elementsToDisable,EnableScreenshotPreview);
   	}

	public void SaveScreenshot()
	{
		screenshotLogic.SaveScreenshot();
		screenshotPreview.gameObject.SetActive(false);
		screenshotLogic.ResetElements();  
		HedgehogTeam.EasyTouch.EasyTouch.instance.gameObject.SetActive(true);
	}

	public void CancelScreenshot()
	{
		HedgehogTeam.EasyTouch.EasyTouch.instance.gameObject.SetActive(true);
		screenshotLogic.ResetElements();
		screenshotPreview.gameObject.SetActive(false);
	}

	public void EnableScreenshotPreview()
	{
		HedgehogTeam.EasyTouch.EasyTouch.instance.gameObject.SetActive(false);		
		screenshotPreview.gameObject.SetActive(true);
		screenshotLogic.ResetElements();
	}

	public void FinalizeCamera()
	{			
		mainCamera.GetComponent<CameraTransition>().MoveBackFreeView(freeViewCamera, cameraOriginTransform);
		freeViewCamera.gameObject.SetActive(false);
	}
	
	public void Initialize(Transform cameraTargetToLook, Transform newTransform)
	{
		targetToLook = cameraTargetToLook;
		toTransform = newTransform;
		// Origin and destination are the same transform here, so the animation targets the start
		// pose and FinalizeCamera returns to it.
		cameraOriginTransform = newTransform;

		mainCamera.gameObject.SetActive (false);
		freeViewCamera.gameObject.SetActive (true);
		freeViewCamera.transform.position = newTransform.position;
		freeViewCamera.transform.rotation = newTransform.rotation;
		freeViewCamera.camera.fieldOfView = mainCamera.fieldOfView;
		freeViewCamera.resetPosition = newTransform.position;
		freeViewCamera.target = targetToLook;
		
		// Stops any running transition first, so two animations never drive the camera position at
		// once.
		StopAllCoroutines();		
		StartCoroutine(RunAnimationIE());

	}

	public void InitializeAndMove(Transform cameraTargetToLook, Transform newTransform, Transform positionToMove)
	{
		targetToLook = cameraTargetToLook;
		toTransform = positionToMove;
		// Unlike Initialize, the camera animates to positionToMove, while newTransform is kept as
		// the pose to return to.
		cameraOriginTransform = newTransform;

		mainCamera.gameObject.SetActive(false);
		freeViewCamera.gameObject.SetActive(true);
		freeViewCamera.transform.position = newTransform.position;
		freeViewCamera.transform.rotation = newTransform.rotation;
		freeViewCamera.camera.fieldOfView = mainCamera.fieldOfView;
		freeViewCamera.resetPosition = newTransform.position;
		freeViewCamera.target = cameraTargetToLook;

		StopAllCoroutines();
		StartCoroutine(RunAnimationIE());
	}
	
	IEnumerator RunAnimationIE()
	{
		float timeAcum = 0;
		float t = 0;
		Vector3 positionFrom = freeViewCamera.transform.position;
		
		// t runs from 0 to just past 1 and is shaped by the curve. For example, with animationTime
		// 0.6 and 0.15 s elapsed, t is 0.25.
		while(timeAcum <= animationTime)
		{
			timeAcum += Time.deltaTime;
			t = timeAcum / animationTime;		
			
			freeViewCamera.transform.position = Vector3.Lerp(positionFrom, toTransform.position,curve.Evaluate(t));
			// The field of view moves towards 60 from its current value each frame, so it eases in
			// rather than following the curve linearly.
			mainCamera.fieldOfView = Mathf.Lerp(mainCamera.fieldOfView, 60, curve.Evaluate(t));
            
			yield return null;
		}
	}
	

	void Update () 
	{
		// Look To Smooth
		SmoothLook(targetToLook, freeViewCamera.transform, 4f);
	}
	
	void SmoothLook(Transform target, Transform newTransform, float speed)
	{
		// The Slerp factor is deltaTime times speed; for example, at 60 fps with speed 4 the
		// camera closes about 6.7% of the remaining angle per frame.
		Quaternion targetRotation = Quaternion.LookRotation(target.position - newTransform.position);
		newTransform.rotation = Quaternion.Slerp(newTransform.rotation, targetRotation, Time.deltaTime * speed);
	}
}
