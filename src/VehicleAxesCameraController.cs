using System;
using UnityEngine;

/// <summary>
/// Chase camera of the car (on the exterior camera): stays smoothFollowSettings.distance behind and
/// height (plus the speed offset) above its target and looks at it. In fixed mode it is held
/// rigidly at that spot each frame; otherwise it eases there. FPS sits on the target itself.
/// </summary>
public class VehicleAxesCameraController : MonoBehaviour
{
    public enum CameraMode { SmoothFollow, FPS }

    [Serializable]
    public class SmoothFollowSettings
    {
        public float distance = 6f;
        public float height = 2f;
        public float damping = 5f;
        [HideInInspector]
        public float InitialDistance;
        [HideInInspector]
        public float InitialHeight;
    }

    public Transform target;
    public CameraMode mode = CameraMode.SmoothFollow;
    public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();
    [HideInInspector]
    public float SpeedFeedBackCameraHeightOffset;

    private bool fixedMode;

    void Awake()
    {
        smoothFollowSettings.InitialDistance = smoothFollowSettings.distance;
        smoothFollowSettings.InitialHeight = smoothFollowSettings.height;
    }

    // Starts the follow-target sliders that steer this camera.
    void Start()
    {
        foreach (FollowTargetSlider slider in FindObjectsOfType<FollowTargetSlider>())
        {
            if (slider.cameraController == this)
            {
                slider.Initialize();
            }
        }
    }

    public void EnterFixedMode()
    {
        fixedMode = true;
    }

    public void ExitFixedMode()
    {
        fixedMode = false;
    }

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        if (mode == CameraMode.FPS)
        {
            transform.position = target.position;
            transform.rotation = target.rotation;
            return;
        }
        Vector3 back = Quaternion.Euler(0f, target.eulerAngles.y, 0f) * Vector3.back;
        Vector3 wanted = target.position + back * smoothFollowSettings.distance + Vector3.up * (smoothFollowSettings.height + SpeedFeedBackCameraHeightOffset);
        transform.position = fixedMode ? wanted : Vector3.Lerp(transform.position, wanted, Mathf.Clamp01(smoothFollowSettings.damping * Time.deltaTime));
        transform.LookAt(target);
    }
}
