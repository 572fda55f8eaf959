using UnityEngine;
using System.Collections;

/// <summary>
/// Three-card pick after a won challenge: the challenge's three prizes go to ThimblerigController,
/// a tapped card draws one, gives it and shows it, then the panel closes onto the win panel.
/// </summary>
public class GUIWdThimblerig : MonoBehaviour {

	[Header ("Controlador cartas")]
	public ThimblerigController thimblerig;

	[Header ("Cartas")]
	public GUIWdInfoReward[] cartas;

	public float timeShowPrize = 1.5f;

	private ChallengeInfo challengeInfo;
	private bool elegida;

	/// <summary>
	/// Opened from the main menu (AuxCartas) there is no challenge GUI, so no prizes are dealt.
	/// </summary>
	void OnEnable() {
		if (GUI_ChallengeController.instance != null) {
			challengeInfo = GUI_ChallengeController.instance.challengeInfo;
			thimblerig.Initialice(challengeInfo.slotsThimblerig.GetRoulettePrizeList().ToArray());
		}
	}

	//Sera llamado por el boton de cada carta
	public void ElegirCarta() {
		if (elegida) {
			return;
		}
		elegida = true;
		RoulettePrize premio = thimblerig.ElegirPremio();
		if (premio != null) {
			premio.Give();
			UIButton.current.GetComponent<GUIWdInfoReward>().UpdateItem(premio);
		}
		StartCoroutine(CloseCoroutine());
	}

	IEnumerator CloseCoroutine() {
		yield return new WaitForSecondsRealtime(timeShowPrize);
		if (challengeInfo != null) {
			GUI_ChallengeController.instance.pnChallengeWin.gameObject.SetActive(true);
			challengeInfo.ReloadSlotsOnWin();
		}
		Singleton<ManagerThimblerig>.instance.CloseThimblerig();
	}
}
