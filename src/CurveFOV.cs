/*
 * Each frame, sets the attached camera's field of view from the selected car's velocity, mapped
 * through an animation curve and clamped between 60 and 100.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CurveFOV : MonoBehaviour {

	public AnimationCurve fovAnimationCurve = null;

	private Camera camera;
	public float speedMaxFOV;

    private CarStatus _cStatus = null;
	public CarStatus cStatus {
		get {
			_cStatus = Singleton<ManagerCarLoader>.instance.selectedCarStatus;
			return _cStatus;
		}
	}

	void Start () {
		camera = GetComponent<Camera>();
	}

	void Update () {
		if(cStatus != null){
			// Velocity at speedMaxFOV evaluates the curve at 1; for example, 25 against 50
			// evaluates at 0.5.
			camera.fieldOfView = Mathf.Clamp(fovAnimationCurve.Evaluate(cStatus.GetCurrentVelocity()/speedMaxFOV), 60, 100);
		}
	}

}
