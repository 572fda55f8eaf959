/*
 * Watches collisions on this object and tests whether the impact's relative speed exceeds 20.
 */
using UnityEngine;

public class LocalizedDamageDetection : MonoBehaviour
{
    DetachablePart[] parts;

    void OnCollisionEnter(Collision col)
    {
        if (col.relativeVelocity.magnitude > 20)
        {
        }

    }
}
