/*
 * Moves one light object onto the nearest streetlight inside this object's trigger, and rechecks
 * every checkTime seconds. Trigger enter and exit events keep the list of nearby streetlights
 * current. A coroutine reads that list, picks the closest entry and reparents the light to it.
 * When the list is empty, it hides the light.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[DisallowMultipleComponent]
public class StreetlightController : MonoBehaviour
{
    private List<StreetlightProp> nearbyStreetlights;
    private StreetlightProp nearestStreetlight;

    [SerializeField]
    private float checkTime;

    [SerializeField]
    private Transform light;

    void Start()
    {
        nearbyStreetlights = new List<StreetlightProp>();
        StartCoroutine(CheckNearbyStreetlights());
    }

    IEnumerator CheckNearbyStreetlights()
    {
        while (true)
        {
            if (nearbyStreetlights.Count > 0)
            {
                nearestStreetlight = GetNearestStreetlight();
                // The light is reparented on every pass, even if the nearest streetlight has not
                // changed.
                TurnOnLight(true);
            }
            else
            {
                TurnOnLight(false);
            }

            yield return new WaitForSeconds(checkTime);
        }
    }

    private void TurnOnLight(bool turnOn)
    {
        light.gameObject.SetActive(turnOn);
        if (turnOn)
        {
            // Zeroing the local position and rotation puts the light exactly on the streetlight's
            // light point.
            light.transform.parent = nearestStreetlight.lightTransform;
            light.transform.localPosition = Vector3.zero;
            light.transform.localRotation = Quaternion.identity;
        }
    }

    private StreetlightProp GetNearestStreetlight()
    {
        float distance = float.MaxValue;
        StreetlightProp nearest = null;

        foreach (StreetlightProp streetlight in nearbyStreetlights)
        {
            Vector3 dif = streetlight.transform.position - this.transform.position;
            // Squared distance keeps the same order as true distance without a square root.
            float d = dif.sqrMagnitude;

            if (d < distance)
            {
                distance = d;
                nearest = streetlight;
            }
        }

        return nearest;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Streetlight"))
        {
            // Only colliders tagged "Streetlight" count, and the list is read on the next check,
            // not at once.
            nearbyStreetlights.Add(other.GetComponent<StreetlightProp>());
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Streetlight"))
        {
            nearbyStreetlights.Remove(other.GetComponent<StreetlightProp>());
        }
    }
}
