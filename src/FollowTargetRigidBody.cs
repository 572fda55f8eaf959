/*
 * While activate is set, copies the followed rigidbody's world position and Euler angles onto the
 * follower each physics step. Every component is truncated to a number of decimals that grows with
 * vehicle speed, so the follower moves in coarser steps at low speed.
 */
using UnityEngine;
using System;

public class FollowTargetRigidBody : MonoBehaviour
{
    public VehicleParent vp;
    public Rigidbody targetToFollow;
    public Transform follower;
    private float precisionLerpValue;
    private Vector3 position;
    private Vector3 rotation;
    private Vector3 positionSoft;
    private Vector3 rotationSoft;
    public bool activate;
    public int rotationPrecision;

	public int minPrecision = 3;
	public int maxPrecision = 6;
	public float speedForMaxPrecision = 4f;

    public int precision = 3;

    void FixedUpdate()
    {
        if (activate)
        {
            CalculatePrecision();
            Reposition();
        }
    } 

    void CalculatePrecision()
    {
        precisionLerpValue = Mathf.InverseLerp(0, speedForMaxPrecision, vp.velMag);
        // Example: speedForMaxPrecision 4 and velMag 2 give 0.5, Lerp(3, 6) gives 4.5, and the
        // cast truncates to 4; maxPrecision is reached only at or above speedForMaxPrecision.
        precision = (int)(Mathf.Lerp(minPrecision, maxPrecision, precisionLerpValue));
    }

    void Reposition()
    {
        position = targetToFollow.transform.position;
        rotation = targetToFollow.transform.eulerAngles;

        positionSoft = new Vector3(TruncateFloat(position.x, precision), TruncateFloat(position.y, precision), TruncateFloat(position.z, precision));
        rotationSoft = new Vector3(TruncateFloat(rotation.x, precision), TruncateFloat(rotation.y, precision), TruncateFloat(rotation.z, precision));

        follower.position = positionSoft;
        follower.eulerAngles = rotationSoft;
    }

	public float TruncateFloat(float value, int precision)
	{
		float mathDiviser = Mathf.Pow(10, precision);
		// Truncation goes toward zero: precision 3 turns 1.23456 into 1234 and back to 1.234, and
		// -1.23456 into -1.234.
		int truncateValue = (int)System.Math.Truncate(mathDiviser * value);
        return truncateValue / mathDiviser;
	}
}
