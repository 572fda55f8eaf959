/*
 * Pause menu for a running challenge, with continue, retry and exit. Continuing ends the pause,
 * hides the menu and shows the HUD. Retrying spends tickets through ManagerBilling, and the retry
 * widgets follow the ticket balance while the menu is enabled.
 */
using System.Collections;
using UnityEngine;

public class GUIPnChallengePausePanel : MonoBehaviour {
	public Gui_Challenge guiChallenge;
	public GUI_ChallengeController gUI_ChallengeController;
	public UIWidget	wdRetryOn;
	public UIWidget wdRetryOff;
	
	/// <summary>
	/// Resumes play, then registers guiControllerGame.OnPause with BackButton so that the back
	/// button can reopen the pause.
	/// </summary>
	public void ContinueButton(){

		OnContinueButton();
		Singleton<BackButton>.instance.AddAction(gUI_ChallengeController.guiControllerGame.OnPause);
	}

	public void OnContinueButton(){
		Scene2GameLogic.instance.EndPause();
		gameObject.SetActive(false);
		gUI_ChallengeController.ShowHud(true);
	}
	
	public void RetryButton(){
		Singleton<ManagerBilling>.instance.Buy(_Retry,new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(),CurrencyType.TICKET_CURRENCY));
	}
	
	/// <summary>
	/// Differs from RetryButton only in passing false to RetryChallenge.
	/// </summary>
	public void RetryButtonBeforeFinish(){
		Singleton<ManagerBilling>.instance.Buy(_RetryBeforeFinish,new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(),CurrencyType.TICKET_CURRENCY));
	}
	
	void _Retry(){
		guiChallenge.RetryChallenge(true);
		
	}
	
	void _RetryBeforeFinish(){
		guiChallenge.RetryChallenge(false);
	}
	
	public void ExitButton(){
		NGUITools.SetActive(Scene2GameLogic.instance.pnLoadingExitChallenge.gameObject,true);
		Scene2GameLogic.instance.isFakeLoading = true;		
		StartCoroutine(ExitCoroutine());
	}
	
	IEnumerator ExitCoroutine(){
		yield return new WaitForSecondsRealtime(0.1f);
		
		// Passes true here, where the results panel passes false.
		guiChallenge.ExitChallenge(true);
	}
	
	/// <summary>
	/// Refreshes the retry widgets when shown and tracks later ticket balance changes until
	/// disabled.
	/// </summary>
	void OnEnable(){
		BillingEvents.OnCurrencyBalanceChanged += UpdateRetryStatus;
		UpdateRetryStatus(CurrencyType.TICKET_CURRENCY);
	}
	
	void OnDisable(){
		BillingEvents.OnCurrencyBalanceChanged -= UpdateRetryStatus;
	}
	
	void UpdateRetryStatus(CurrencyType currency){
		if (currency == CurrencyType.TICKET_CURRENCY){
			NGUITools.SetActive(wdRetryOff.gameObject,(Singleton<ManagerBilling>.instance.GetBalance (CurrencyType.TICKET_CURRENCY) < 1));
			NGUITools.SetActive(wdRetryOn.gameObject,(Singleton<ManagerBilling>.instance.GetBalance (CurrencyType.TICKET_CURRENCY) > 0));
		}
	}
}
