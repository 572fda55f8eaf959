using UnityEngine;

/// <summary>
/// Script que se encarga de los botones que dan paso a mostrar la vista de carrete diario.
/// </summary>
public class DailyRewardsButton : MonoBehaviour {					
	public UIWidget wdDailyAvailable;
	public UIWidget wdDailyWaiting;	
			
	#region method	
	/// <summary>
	/// Refreshes on enable and on both events, so exactly one of the two widgets is visible.
	/// </summary>
	private void OnEnable() {
		ManagerRoulette.OnRouletteAvaliable += UpdateRoulette;
		RouletteController.OnRouletteClaimed += UpdateRoulette;
		UpdateRoulette();
	}
	
	private void OnDisable() {
		ManagerRoulette.OnRouletteAvaliable -= UpdateRoulette;
		RouletteController.OnRouletteClaimed -= UpdateRoulette;
	}	
	
	public void GoToRouletteFree() {		
		Singleton<ManagerRoulette>.instance.LaunchRoulette();		
	}
	
	public void UpdateRoulette() {
		NGUITools.SetActive(wdDailyAvailable.gameObject, Singleton<ManagerRoulette>.instance.isRouletteAvailable);
		NGUITools.SetActive(wdDailyWaiting.gameObject, !Singleton<ManagerRoulette>.instance.isRouletteAvailable);
	}
	#endregion	
}
