/*
 * Dims wdAlpha to half opacity while this component is enabled and restores full opacity when it
 * is disabled.
 */
using UnityEngine;

public class AlphaOnParent : MonoBehaviour
{
    public UIWidget wdAlpha;

    void OnEnable()
    {
        wdAlpha.alpha = 0.5f;
    }

    void OnDisable()
    {
        wdAlpha.alpha = 1f;
    }
}
