/*
 * Records a piece's starting position, rotation and layer at Start so the parent prop can return
 * it there. On request it adds a sleeping Rigidbody, and on its first collision it tells the
 * parent it was hit.
 */
using UnityEngine;

public class BreakablePropChild : MonoBehaviour {

	public Quaternion initialRotation{
		get;
		set;
	}

	public	Vector3 initialPosition{
		get;
		set;
	}

	public int initialLayer{
		get;
		set;
	}

	Rigidbody myRigidbody{
		get;
		set;
	}

	public BreakableProp parentBreakableProp;

	bool crashChecked = false;

	void Awake(){

	}

	void Start(){
		initialPosition = transform.position;
		initialRotation = transform.rotation;
		initialLayer = gameObject.layer;
	}

	public void ResetState(){
		transform.rotation = initialRotation;
		transform.position = initialPosition;
		gameObject.layer = initialLayer;
		crashChecked = false;
	}

	public void CreatePhysics(float mass, float drag){
		// Adds a new Rigidbody on each call. The parent destroys it in Restart before calling
		// ResetState.
		myRigidbody = gameObject.AddComponent<Rigidbody>();
		myRigidbody.mass = mass;
		myRigidbody.drag = drag;
		myRigidbody.Sleep ();
	}

	public void EnablePhysics(bool collisionableAfterCrash){
		if (!collisionableAfterCrash) {
			gameObject.layer = BreakableProp.NO_PLAYER_CAR_LAYER;
		}
	}



	void OnCollisionEnter( Collision coll ){
		// crashChecked limits this to once per break, and ResetState clears it. A missing parent
		// returns without setting the flag, so the error is logged again on later hits.
		if (!crashChecked) {
			if (!parentBreakableProp) {
				Logger.LogError ("Crashable " + gameObject.name + " con variable parent nula");
				return;
			}

			if (!parentBreakableProp.crashed) {
                
					parentBreakableProp.Crash();	                         
			}
			EnablePhysics (parentBreakableProp.collisionableAfterCrash);
			crashChecked = true;
		}
	}
}
