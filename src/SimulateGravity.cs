/*
 * Pushes the vehicle down while any wheel is off the ground, using the wheels of the VehicleParent
 * on the same object.
 */
using UnityEngine;

public class SimulateGravity : MonoBehaviour {

    public VehicleParent vp;
    private Wheel[] wheels;

    public bool flying;
    public float force;

    // Use this for initialization
    void Start () {
        // Overwrites any inspector value with the VehicleParent on this object.
        vp = GetComponent<VehicleParent>();
        wheels = vp.wheels;
	}
	
	// Update is called once per frame
	void FixedUpdate ()
    {
        flying = !CarGrounded();

        if (flying && vp.rb != null)
        {
            // Scaled by fixedDeltaTime, so a force of 200 at 0.02 s steps applies 4 per step;
            // useGravity is only ever set to true here.
            vp.rb.AddForce(-Vector3.up * force * Time.fixedDeltaTime);
            vp.rb.useGravity = true;
        }
	}

    bool CarGrounded()
    {
        bool grounded = true;

        foreach(Wheel wheel in wheels)
        {
            if (wheel.grounded == false)
            {
                grounded = false;
                break;
            }
        }
        return grounded;
    }
}
