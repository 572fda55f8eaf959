/*
 * Drives a dummy car toward targetToMove each physics step, turning the target's bearing against
 * the car's right axis into throttle, brake and steering for carBehaviour.
 */
using UnityEngine;

public class DRATAVIOSimpleFollowBehaviour : MonoBehaviour {

	public Transform targetToMove;

	public DRATAVIODummyCarsBehaviour carBehaviour;

	public float maxSpeed = 2f;

	public float accelerationFactor = 1f;

	public float brakeFactor = 1f;

	public float minimunDistanceToTarget = 0.5f;

	private void FixedUpdate () {
		AIbehaviour (); 
	}

	private void AIbehaviour(){	

		if (targetToMove) {

			Vector3 heading = (targetToMove.transform.position - carBehaviour.rb.transform.position);

			float distanceToTarget = heading.magnitude;
			float directionToTarget = Vector3.Angle (carBehaviour.rb.transform.right, heading);
			
			
			// Angle alone is unsigned (0 to 180); a positive cross y means the target lies behind
			// the car, so the angle is negated.
			Vector3 cross = Vector3.Cross (carBehaviour.rb.transform.right, heading);
			if (cross.y > 0) {
				directionToTarget = -directionToTarget;
			}

			float V = Vector3.Angle (carBehaviour.rb.transform.right, heading);
			Vector3 Cr = Vector3.Cross (carBehaviour.rb.transform.right, heading);
			if (Cr.y > 0) {
				V = -V;
			}


			// Target straight ahead gives V=90 and full forward accelerationFactor; directly
			// behind gives V=-90 and full reverse.
			float H = Mathf.Sin ((Mathf.PI / 180) * V) * accelerationFactor;

			if (Mathf.Sin ((Mathf.PI / 180) * V) == 0) {

			}
			float Brake;

			// Within minimunDistanceToTarget the car brakes and throttle is cut to zero.
			if (distanceToTarget <= minimunDistanceToTarget) {
				Brake = brakeFactor;
				H = 0;
			} else {
				Brake = 0;
			}

			// Target to the right gives 1, to the left -1, straight ahead or behind 0.
			float K = Mathf.Cos (directionToTarget * (Mathf.PI / 180));

			carBehaviour.Accell (H, Time.fixedDeltaTime);
			carBehaviour.Brake (Brake, Time.fixedDeltaTime, carBehaviour.rb.velocity.magnitude);
			carBehaviour.SetSteering (K);
			
		}
		
	}
}
