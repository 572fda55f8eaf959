/*
 * Holds a reference to the tutorial info widget for car trials.
 */
using UnityEngine;

public class GUIPnCarTrialsInfo : MonoBehaviour {

    [Header("GUI References")]
    public UIWidget wdTutorialInfo;
}
