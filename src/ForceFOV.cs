using UnityEngine;

/// <summary>
/// In Unity, the First person and third person cameras cannot have the same field of view.
/// To combat this, put this script on any camera and it will update its field of view to 
/// be the same as the first camera with the tag "MainCamera"
/// </summary>
[RequireComponent(typeof(Camera))]
public class ForceFOV : MonoBehaviour
{

    /// <summary>
    /// Without a tagged parent the master is this camera, so the copy changes nothing.
    /// </summary>
    private Camera _masterCamera;
    private Camera _thisCamera;
    
    void Start()
    {
        SetCameras();
    }

    /// <summary>
    /// In a situation where the main camera is a child of this camera.
    /// We need to keep track of both our camera and the master camera.
    /// </summary>
    private void SetCameras()
    {
        _thisCamera = GetComponent<Camera>();
        _masterCamera = _thisCamera;

        // Searches this object and its parents; the first one tagged MainCamera wins.
        Camera[] Cameras = GetComponentsInParent<Camera>();
      
        for (int i = 0; i < Cameras.Length; i++)
        {
            if (Cameras[i].tag == "MainCamera")
            {
                _masterCamera = Cameras[i];
                break;
            }
        }

    }
    /// <summary>
    /// Copies in LateUpdate so any field-of-view change made in Update that frame is used.
    /// </summary>
    void LateUpdate()
    {
        _thisCamera.fieldOfView = _masterCamera.fieldOfView;
    }
}
