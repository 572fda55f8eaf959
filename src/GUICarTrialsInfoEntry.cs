/*
 * Holds the label and sprite references for one trial entry with a progress bar.
 */
using UnityEngine;

public class GUICarTrialsInfoEntry : MonoBehaviour {

    [Header("GUI References")]
    public UILabel lbName;
    public UILabel lbProgress;
    public UISprite spProgressBar;
    public UISprite spBackground;
    public UISprite spBackgroundBar;
}
