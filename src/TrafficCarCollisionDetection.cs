/*
 * Passes each collision's relative-velocity magnitude to the audio manager as the impact strength
 * for its collision sound.
 */
using UnityEngine;

public class TrafficCarCollisionDetection : MonoBehaviour
{
    public TrafficCarAudioManager audioManager;

    private void OnCollisionEnter(Collision collision)
    {
        audioManager.ReproduceCollisionSound(collision.relativeVelocity.magnitude);
    }
}
