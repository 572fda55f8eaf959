/*
 * Hides every listed gameplay object when challenge mode begins and shows them again when free
 * mode begins; it subscribes only while enabled.
 */
using UnityEngine;

public class GamePlayElementsVisibility : MonoBehaviour {
	public GameObject[] gameplayElementsToDisable;
	
	private void OnEnable() {
		Scene2GameLogic.OnChallengeModeEnter += DisableAll;
		Scene2GameLogic.OnFreeModeEnter += EnsableAll;
	}
	
	private void OnDisable() {
		Scene2GameLogic.OnChallengeModeEnter -= DisableAll;
		Scene2GameLogic.OnFreeModeEnter -= EnsableAll;
	}
	
	private void DisableAll() {
		ChangeElements(false);
	}
	
	private void EnsableAll() {
		ChangeElements(true);
	}
	
	private void ChangeElements(bool value) {
		foreach(GameObject go in gameplayElementsToDisable) {
			go.SetActive(value);
		}
	}
}
