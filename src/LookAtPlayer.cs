/*
 * Makes an object either spin or face the selected car's camera, depending on how close that
 * camera is. It also shrinks and lowers the object as the camera approaches. OnEnable starts two
 * coroutine loops that share rotationFlag and the squared player distance. One loop turns the
 * distance into the flag. The other rotates, refreshes the player transform and distance, and sets
 * scale and height about every 0.02 s. Start squares the configured distances so every comparison
 * works on sqrMagnitude.
 */
using System.Collections;
using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
    [Header("Rotation")]
    public float speed = 50f;

    public Vector3 axes = Vector3.up;

    [Header("Escalas")]
    public float smallScale;

    public float bigScale;

    [Header("Alturas")]
    public float initHigh;

    public float targetHigh;

    [Header("Distancias a jugador")]
    public float maxDistance;

    /// <summary>
    /// Squared copies of the public distances are filled in Start, so comparisons need no square
    /// root.
    /// </summary>
    private float sqrMaxDistance;

    public float minDistance;

    private float sqrMinDistance;

    public float distanceToStartRotation;

    private float sqrDistanceToStartRotation;

    private float distanteToPlayer;

    private float lerpScale;

    private float lerpHigh;

    private Transform playerTransform;

    private bool rotationFlag;

    public LookAtPlayer()
    {
    }

    private IEnumerator CheckDistanceRotation()
    {
        // The first yield lets Start, which runs after OnEnable, fill the squared thresholds
        // before they are compared.
        yield return null;
        while (true)
        {
            if (this.distanteToPlayer >= this.sqrDistanceToStartRotation)
            {
                this.rotationFlag = false;
            }
            else
            {
                this.rotationFlag = true;
            }
            yield return null;
        }
    }

    private IEnumerator DistanceBehaviour()
    {
        yield return null;
        while (true)
        {
            if (this.rotationFlag)
            {
                // Keeps only the y and w parts of the local rotation before spinning around axes.
                // This drops any pitch and roll a previous LookAt may have left.
                base.transform.localRotation = new Quaternion(0f, base.transform.localRotation.y, 0f, base.transform.localRotation.w);
                base.transform.Rotate((this.axes * this.speed) * Time.deltaTime);
            }
            else
            {
                base.transform.LookAt(this.playerTransform, Vector3.up);
            }
            // Waits until a selected car exists. The camera reference is re-read on every pass, so
            // a change of car is followed.
            while (Singleton<ManagerCarLoader>.instance.selectedCarStatus == null)
            {
                yield return null;
            }
            this.playerTransform = Singleton<ManagerCarLoader>.instance.selectedCarStatus.cameraReference.transform;
            this.distanteToPlayer = (base.transform.position - this.playerTransform.position).sqrMagnitude;
            // Between the minimum and maximum distance, scale and height are interpolated. At or
            // below the minimum, both keep their last values.
            if (this.distanteToPlayer > this.sqrMinDistance)
            {
                this.GetLerpScale();
                base.transform.localScale = new Vector3(this.lerpScale, this.lerpScale, this.lerpScale);
                base.transform.localPosition = new Vector3(base.transform.localPosition.x, this.lerpHigh, base.transform.localPosition.z);
            }
            // Beyond the maximum distance, the object snaps to bigScale and initHigh.
            if (this.distanteToPlayer > this.sqrMaxDistance)
            {
                base.transform.localScale = new Vector3(this.bigScale, this.bigScale, this.bigScale);
                base.transform.localPosition = new Vector3(base.transform.localPosition.x, this.initHigh, base.transform.localPosition.z);
            }
            yield return new WaitForSeconds(0.02f);
        }
    }

    private void GetLerpScale()
    {
        // Interpolates on squared distance. With minDistance 2 and maxDistance 10, a distance of 8
        // gives (64 − 4) / (100 − 4) = 0.625, so scale is smallScale + 0.625 × (bigScale −
        // smallScale). Mathf.Lerp clamps the factor to [0, 1].
        this.lerpScale = Mathf.Lerp(this.smallScale, this.bigScale, (this.distanteToPlayer - this.sqrMinDistance) / (this.sqrMaxDistance - this.sqrMinDistance));
        this.lerpHigh = Mathf.Lerp(this.targetHigh, this.initHigh, (this.distanteToPlayer - this.sqrMinDistance) / (this.sqrMaxDistance - this.sqrMinDistance));
    }

    private void OnCarInstantiated(Transform playerTransform)
    {
    }

    private void OnDisable()
    {
        // Stopping all coroutines here lets OnEnable start exactly one fresh copy of each loop on
        // every re-enable.
        base.StopAllCoroutines();
    }

    private void OnEnable()
    {
        base.StartCoroutine(this.CheckDistanceRotation());
        base.StartCoroutine(this.DistanceBehaviour());
    }

    private void Start()
    {
        this.sqrMaxDistance = this.maxDistance * this.maxDistance;
        this.sqrMinDistance = this.minDistance * this.minDistance;
        this.sqrDistanceToStartRotation = this.distanceToStartRotation * this.distanceToStartRotation;
    }
}
