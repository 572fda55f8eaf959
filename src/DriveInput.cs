using UnityEngine;

namespace DRATAVIO
{
    // Receiver of the DriveInputWheel widget: passes its -1..1 value to the scene's VehicleAxesInput as the steering.
    public class DriveInput : MonoBehaviour
    {
        public void OnSteeringWheelChangeRotation(float steer)
        {
            Scene2GameLogic.instance.vehicleAxesInput.SetDir(Mathf.Clamp(steer, -1f, 1f));
        }
    }
}
