/*
 * Applies speed-dependent air resistance to the vehicle while it moves forward, and the resistance
 * weakens as the upgrade value rises.
 */
using System;
using UnityEngine;

public class UpgradeManagerSimple : MonoBehaviour
{
    public VehicleParent vp;
    public Rigidbody rb;

    [Range(0, 1)]
    public float upgradeValue;

    [HideInInspector]
    public float MaxVelocity;

    public bool applyUpgrade = true;

    public float maxResistance = 1f;

    [TooltipAttribute("X-axis = speed, y-axis = force")]
    public AnimationCurve airResistanceCurve = AnimationCurve.Linear(0, 0, 1, 1);

    private float velocity;
    private float velocityAirResistanceNormalized;
    private float curveValueAirResistance;
    private float currentResistance;

    public void SetUpgradePercentage(float upgradeValue)
    {
        this.upgradeValue = upgradeValue / 100f;
        // At 25 percent with maxResistance 1, the resistance is 0.75; it stays 0 until this method
        // is called.
        currentResistance = Mathf.Lerp(maxResistance, 0f, this.upgradeValue);
    }

    void UpdateResistance()
    {
        velocity = vp.localVelocity.z;

        // When reversing, stopped or with applyUpgrade off, rb.drag keeps its last value.
        if (applyUpgrade && velocity > 0)
        {
            MaxVelocity = vp.topSpeed;

            // A topSpeed of 0 gives 0 here. With topSpeed 50 and speed 25, the linear curve gives
            // 0.5, so at resistance 0.75 both the backward acceleration and the drag are 0.375.
            velocityAirResistanceNormalized = Mathf.InverseLerp(0, MaxVelocity, Mathf.Abs(velocity));

            curveValueAirResistance = airResistanceCurve.Evaluate(velocityAirResistanceNormalized);

            rb.AddRelativeForce(new Vector3(0, 0, -(curveValueAirResistance * currentResistance)), ForceMode.Acceleration);

            rb.drag = (curveValueAirResistance * currentResistance);
        }
        else return;
    }

    private void FixedUpdate()
    {
        UpdateResistance();
    }
}
