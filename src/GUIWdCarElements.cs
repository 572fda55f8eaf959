/*
 * Holds inspector references to arrow buttons and to rank, info and trial labels, with no logic.
 */
using UnityEngine;

public class GUIWdCarElements : MonoBehaviour
{
    public UIWidget btLeftArrow;
    public UIWidget btRightArrow;
    public UILabel lbIRInfo;
    public UILabel lbActualRank;
    public UILabel lbNextRank;
    public UILabel lbTrialProgress;
}
