using UnityEngine;

// Speed effect of the interior camera: widens its field of view from its start value to maxCameraFOV between minSpeed and maxSpeed km/h.
public class SpeedFeedbackInterior : MonoBehaviour
{
    public CarStatus carStatus;
    public Camera camera;
    public float maxCameraFOV = 75f;
    public float minSpeed = 100f;
    public float maxSpeed = 300f;

    private float startFOV;

    void Start()
    {
        startFOV = camera.fieldOfView;
    }

    void FixedUpdate()
    {
        float t = Mathf.InverseLerp(minSpeed, maxSpeed, 3.6f * carStatus.GetCurrentVelocity());
        camera.fieldOfView = Mathf.Lerp(startFOV, maxCameraFOV, t);
    }
}
