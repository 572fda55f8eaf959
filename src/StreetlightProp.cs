using UnityEngine;

/// <summary>
/// Marks a streetlight. StreetlightController attaches its light to lightTransform.
/// </summary>
[DisallowMultipleComponent]
public class StreetlightProp : MonoBehaviour
{
    // El sitio de donde vendrá la luz
    public Transform lightTransform;
}
