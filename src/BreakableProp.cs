/*
 * Breaks a prop into pieces when a collider on the detector layer enters its trigger. Each piece
 * gets a sleeping Rigidbody, the prop's collider is switched off and its layer changes, and a
 * coroutine checks the car's distance once a second. When the car is more than 60 units away,
 * Restart removes the pieces' Rigidbodies, returns them to their stored poses, and resets the
 * layer, sound and score. Pieces report their first collision through Crash.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Collider))]
public class BreakableProp : MonoBehaviour {
	
	public const float THRESHOLD_DISTANCE = 60f;

	public const int CRASHABLE_OFF_LAYER = 18;
	public const int ONLY_WITH_PLAYER_CAR_LAYER = 13;

	public const int CRASHABLE_DETECTOR_LAYER = 19;

	public const int DEFAULT_LAYER = 0;
	public const int PLAYER_LAYER = 9;
	public const int NO_PLAYER_CAR_LAYER = 21;
	public const int CRASHABLE_ON_LAYER = 20;
    public bool physicsEnabled = false;
    public ScoreBreakableProp scoreBreakableProp;
    Transform carTransform;
	public BreakablePropChild[] pieces;
	Collider myCollider;

	[SerializeField] Collider forcedCollider;

        
    public bool crashed {
		get;
		set;
	}

	public SoundBreakableProp soundBreakableProp;
    public ScoreBreakableProp scoreBreakabeProp;

	public float mass = 0.1f;
	public float drag = 0.1f;
	public bool collisionableAfterCrash = true;

	bool checkDistanceCoroutineRunning;

	void Awake() {

		// A serialized forcedCollider takes priority over the collider on this object.
		if (forcedCollider != null) {
			myCollider = forcedCollider;
		} else {
			myCollider = GetComponent<Collider> ();
		}

		// If no car is loaded yet, its transform arrives later through OnCarInstantiated, which
		// also drops the subscription.
		carTransform = ManagerCarLoader.instance.selectedCarTransform;
		if (!carTransform) {
			ManagerCarLoader.OnCarInstantiated += OnCarInstantiated;
		}

		if( myCollider == null ){
			Logger.LogError ("El padre del crashable no tiene un trigger... :( :( :(...", Color.red, gameObject);
		}


		foreach (var p in pieces) {
			Collider c = p.GetComponentInChildren<Collider> ();
			if( c == null ){
				Logger.LogError ("Este Crashable no tiene colliders y está triste :( :( :(...", Color.red, p.gameObject );
			}
		}
	}

	void OnCarInstantiated( Transform car ){
		carTransform = car.transform;
		ManagerCarLoader.OnCarInstantiated -= OnCarInstantiated;
	}
		
	public void Restart(){

        //Revolver esta basura crashable
		foreach (BreakablePropChild c in pieces) {
			// The Rigidbody is destroyed before ResetState, so the piece returns to its stored
			// pose without physics moving it. CreatePhysics adds a fresh one on the next break.
			Destroy (c.GetComponent<Rigidbody> ());
			c.GetComponent<BreakablePropChild> ().ResetState ();
		}


		//Reactivo el collider!
		myCollider.enabled = true;

		//Reactivo a la madre naturaleza!
		gameObject.layer = CRASHABLE_OFF_LAYER;

		physicsEnabled = false;
        if (soundBreakableProp)
        {
            soundBreakableProp.Reset();
        }
        if (scoreBreakabeProp)
        {
            scoreBreakabeProp.ResetBreakablePropScore();
        }
    }
	
	protected virtual void OnTriggerEnter (Collider other){
		if (other.gameObject.layer == CRASHABLE_DETECTOR_LAYER) {

			CreatePhysics ();

			gameObject.layer = ONLY_WITH_PLAYER_CAR_LAYER;

			StartCoroutine (CheckCarDistance ());

			myCollider.enabled = false;
		}
	}

	public void CreatePhysics(){

		foreach (var p in pieces) {
			p.CreatePhysics (mass, drag);
		}
	}

	public void Crash(){
		physicsEnabled = true;
    }
	
	IEnumerator CheckCarDistance(){
		checkDistanceCoroutineRunning = true;
		while (true) {
			// Example: with the car 61 units away the prop restarts, while at 60 or less it checks
			// again a second later. carTransform must already be set.
			if( Vector3.Distance( transform.position, carTransform.position ) > THRESHOLD_DISTANCE ){
				Restart();
				StopAllCoroutines();
				checkDistanceCoroutineRunning = false;
			}
			yield return new WaitForSeconds(1f);
		}
	}

	void OnRewindStateChange (bool rewindActive)
	{
		// Restarts the distance check only when the pieces have physics and no check is running.
		// StopAllCoroutines also ends any other coroutine on this component.
		if (!checkDistanceCoroutineRunning && physicsEnabled) {
			StopAllCoroutines ();
			StartCoroutine (CheckCarDistance ());
		}
	}
}
