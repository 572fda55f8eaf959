using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Two trigger shells around the car: an object that enters the exterior shell and leaves it again
/// without reaching the interior one only grazed the car, and counts as a scratch stunt.
/// </summary>
public class ScratchDetection : MonoBehaviour
{
    public DRATAVIOStuntDetect stuntDetect;

    private readonly List<Collider> exteriorHits = new List<Collider>();
    private readonly List<Collider> interiorHits = new List<Collider>();

    void Start()
    {
        if (stuntDetect == null)
        {
            stuntDetect = GetComponentInChildren<DRATAVIOStuntDetect>();
        }
        if (stuntDetect == null)
        {
            stuntDetect = GetComponentInParent<DRATAVIOStuntDetect>();
        }
    }

    public void ExteriorColliderHit(Collider col)
    {
        if (!exteriorHits.Contains(col))
        {
            exteriorHits.Add(col);
        }
    }

    public void InteriorColliderHit(Collider col)
    {
        if (!interiorHits.Contains(col))
        {
            interiorHits.Add(col);
        }
    }

    public void evaluateResult(Collider col)
    {
        bool scratch = exteriorHits.Remove(col) && !interiorHits.Contains(col);
        interiorHits.Remove(col);
        if (scratch && stuntDetect != null && stuntDetect.stuntReader != null)
        {
            stuntDetect.DetectScratch();
        }
    }
}
