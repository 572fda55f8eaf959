/*
 * Makes a floor a timed trap. The first trigger contact starts a countdown, and when it ends the
 * solid collider is switched off and the linked explosion plays. A reset restores both colliders.
 */
using UnityEngine;
using System.Collections;


public class BreakableFloorLogic : MonoBehaviour {

    public BreakablePropExplode breakableEffect;

    public Collider FloorCollider;
    public Collider triggerCollider;

    public float timeBeforeCrumble = 2f;

	void OnEnable () {

    }

    void OnDisable () {
        StopAllCoroutines();
    }

	void OnTriggerEnter (Collider other) {

        // Switching the trigger off first stops later contacts from starting more countdowns.
        triggerCollider.enabled = false;
        StartCoroutine("WaitBeforeCrumble", timeBeforeCrumble);

	}

    IEnumerator WaitBeforeCrumble (float timeToWait) {

        yield return new WaitForSeconds(timeToWait);
        CrumbleEffect();
    }

    void CrumbleEffect () {
        FloorCollider.enabled = false;
        breakableEffect.PlayExplosionEffect();
    }

    public void ResetBreakableFloorEffect () {

        // Stopping the countdown first keeps a pending crumble from undoing the reset.
        StopAllCoroutines();
        FloorCollider.enabled = true;
        triggerCollider.enabled = true;
    }
}
