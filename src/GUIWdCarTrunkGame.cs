using UnityEngine;

// In-game (2Game) trunk widget; holds the trunk-claim pop-up that GUIPnTutoTrunkFilled opens.
public class GUIWdCarTrunkGame : MonoBehaviour {

	public UIPanel trungGamePopUp;

}
