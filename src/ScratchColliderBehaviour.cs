/*
 * Forwards trigger events from one collider to the ScratchDetection found on this object or a
 * parent, choosing the handler by role. Exterior colliders report enters and exits, while interior
 * colliders report only enters.
 */
using UnityEngine;

public class ScratchColliderBehaviour : MonoBehaviour
{
    private ScratchDetection scratchDetection;

    public ScratchColliderRole role;

    public ScratchColliderBehaviour()
    {
    }

    private void OnTriggerEnter(Collider col)
    {
        switch (this.role)
        {
            case ScratchColliderRole.exterior:
                {
                    // When no ScratchDetection was found, an exterior enter is dropped silently.
                    if (this.scratchDetection != null)
                    {
                        this.scratchDetection.ExteriorColliderHit(col);
                        break;
                    }
                    else
                    {
                        break;
                    }
                }
            case ScratchColliderRole.interior:
                {
                    this.scratchDetection.InteriorColliderHit(col);
                    break;
                }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (this.role == ScratchColliderRole.exterior)
        {
            // An exterior exit is the point where evaluateResult runs for the colliding object.
            this.scratchDetection.evaluateResult(col);
            return;
        }
    }

    private void Start()
    {
        // The ScratchDetection is looked up once, so triggers that arrive before Start find none.
        this.scratchDetection = base.GetComponentInParent<ScratchDetection>();
    }
}
