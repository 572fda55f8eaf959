/*
 * When something with a Rigidbody enters the trigger, hides the body, disables the collider, plays
 * the linked explosion and raises the static OnBreakablePropHit event with this prop's value.
 * ResetBreakablePropScore restores the body, collider and explosion.
 */
using UnityEngine;

public class ScoreBreakableProp : MonoBehaviour {
    public BreakablePropValue breakablePropValue;
    public BreakablePropExplode explosionEffect;
    public delegate void BreakablePropHit(BreakablePropValue value);
    public static event BreakablePropHit OnBreakablePropHit;
    public GameObject Body;
    public bool challengeFlag = true;

	private Collider myCollider;

	bool broken =false;

    void Start () {
		myCollider = GetComponent<Collider>();


	}

    void OnTriggerEnter(Collider other)
    {

		// Contacts from colliders without a Rigidbody are ignored.
		if (other.attachedRigidbody==null) {
			return;
		}
          
	   if (Body){
			Body.SetActive(false);
		}
	  
		myCollider.enabled=false;

		Crashed ();
    }

	/// <summary>
	/// Calling Crashed directly plays the effect and raises the event, but leaves this component's
	/// body and collider as they are.
	/// </summary>
	public void Crashed (){

		broken = true;

		//play animation
		if (explosionEffect)
		{
			explosionEffect.PlayExplosionEffect();
		}

		if (OnBreakablePropHit != null)
		{
			OnBreakablePropHit(breakablePropValue);
		}

	}

	public void ResetBreakablePropScore () {

		if (Body){
			Body.SetActive(true);
		}

		if (myCollider){
			myCollider.enabled=true;
		}

		if (explosionEffect) {
			explosionEffect.ResetProp ();
		}

		broken = false;
	}
}
