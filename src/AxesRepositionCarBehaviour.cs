using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the last safe poses of the car (every wheel on the ground and upright), taken every
/// recordInterval seconds, so the respawn button can put it back on the newest one.
/// </summary>
public class AxesRepositionCarBehaviour : MonoBehaviour
{
    public CarStatus carStatus;
    public float recordInterval = 2f;
    public int maxPoints = 5;

    private readonly List<PointInteractionable> points = new List<PointInteractionable>();
    private float timer;

    void Awake()
    {
        if (carStatus == null)
        {
            carStatus = GetComponentInParent<CarStatus>();
        }
    }

    void FixedUpdate()
    {
        timer += Time.fixedDeltaTime;
        if (timer < recordInterval)
        {
            return;
        }
        timer = 0;
        VehicleParent vp = carStatus.vehicleParentReference;
        Transform car = carStatus.carRigidbody.transform;
        if (vp.groundedWheels < vp.wheels.Length || Vector3.Dot(car.up, Vector3.up) < 0.9f)
        {
            return;
        }
        points.Add(new PointInteractionable(car));
        if (points.Count > maxPoints)
        {
            points.RemoveAt(0);
        }
    }

    /// <summary>
    /// Without any stored point the car is only set upright where it is.
    /// </summary>
    public void ReSpawn()
    {
        Transform car = carStatus.carRigidbody.transform;
        if (points.Count > 0)
        {
            PointInteractionable point = points[points.Count - 1];
            car.position = point.position;
            car.rotation = point.rotation;
        }
        else
        {
            car.rotation = Quaternion.Euler(0, car.eulerAngles.y, 0);
        }
        timer = 0;
        carStatus.StopCarRigidBody();
        carStatus.ResetInputs();
        carStatus.ResetCameraPosition();
    }

    /// <summary>
    /// Forgets the stored points and keeps the current pose as the only one (a challenge start or end).
    /// </summary>
    public void ResetPoints()
    {
        points.Clear();
        points.Add(new PointInteractionable(carStatus.carRigidbody.transform));
        timer = 0;
    }
}
