/*
 * Fills and shows the panel seen before a challenge starts. SetStartChallengeData writes the name,
 * the ticket colours, the best score, the required car icon and the reward slots, and
 * ShowStartChallengePanel fades the panel in or out. After a fade-out the panel is switched off
 * only when StartChallengePanelInactive finds its alpha at 0. It is hidden at once when a
 * challenge finishes loading or a rewind state changes.
 */
using UnityEngine;

public class GUIWdChallengeEntryInfo : MonoBehaviour {

	[Header("Referencias a las vistas (paneles)")]
	public UIWidget wdChallengeEntryInfo;
    public UILabel lbChallengeName;

	[Header("Referencias Tickets")]
	public UILabel lbTicketsAmount;
	public UILabel icTickets;
	public UISprite spTicketsBackground;

	[Header("Referencias BestScore")]
	public UILabel lbBestScore;
	public UILabel lbMaxScoreTitle;

	[HideInInspector]
	public EntryPointGUILogic GUILogic;

	[Header("Referencias CocheNecesario")]
	public UISprite spCarIcon;

	[Header("Referencias Premios")]
	public GUIWdInfoReward[] guiWdInfoReward;

	/// <summary>
	/// Keys of the last shown challenge, kept so Localize can rebuild the title after a language
	/// switch; both stay unset until SetStartChallengeData runs.
	/// </summary>
	private string tempKeyChallenge;
	private string tempKeyName;

	void OnEnable(){
		ManagerScenes.OnFinishedLoadingChallenge += InitializeChallenge;
		Localization.onLocalize += Localize;
	}

	void OnDisable(){
		ManagerScenes.OnFinishedLoadingChallenge -= InitializeChallenge;
		Localization.onLocalize -= Localize;
	}
	void InitializeChallenge(Challenge challenge){
		wdChallengeEntryInfo.gameObject.SetActive(false);
	}

	void Localize(){
        lbChallengeName.text = Localization.Get(tempKeyChallenge)+ " " + Localization.Get(tempKeyName);		
	}
	public void SetStartChallengeData (ChallengeInfo chInfo, int carId){

        lbChallengeName.text = Localization.Get(chInfo.challengeLocalizationKey) + " " + Localization.Get(chInfo.challengeAuxName);
		tempKeyChallenge = chInfo.challengeLocalizationKey;
		tempKeyName = chInfo.challengeAuxName;
        UpdateTicketsVisual();	
        UpdateBestScoreVisual(chInfo.GetChallengeScore());

		// A carId of 0 or less means no car is required, so the icon is hidden and its sprite left
		// as it was; carId 3 selects sprite "CarIconAlpha_3".
		NGUITools.SetActive(spCarIcon.gameObject, carId> 0);

		if(carId> 0)
			spCarIcon.spriteName = "CarIconAlpha_"+carId;	

		// Each reward widget takes the prize at its own index, so the prize list must hold at
		// least as many entries as guiWdInfoReward.
		var rewards = chInfo.slotsThimblerig.GetRoulettePrizeList();

		int contador = 0;
		foreach(GUIWdInfoReward item in guiWdInfoReward){			
			item.UpdateItem(rewards[contador]);
			contador++;
		}
    }
    public void SetStartChallengeData(ChallengeInfo chInfo, int carId, ChallengeType challengeType)
    {

        // Radar and Sprint are ranked by time, so their title reads as best time; every other type
        // uses the best-score title before the shared fill-in runs.
        switch (challengeType)
        {
            case ChallengeType.Radar:
            case ChallengeType.Sprint:
                lbMaxScoreTitle.text = Localization.Get("events_best_time");
                break;
            default:
                lbMaxScoreTitle.text = Localization.Get("events_score_best"); 
                break;
        }

        SetStartChallengeData(chInfo, carId);

    }
    public void ShowStartChallengePanel(bool active){
			
		// The object is activated before PlayForward so the tween can run. The reverse branch
		// leaves it active for StartChallengePanelInactive to switch off.
		if(active){
			NGUITools.SetActive(wdChallengeEntryInfo.gameObject, true);
			wdChallengeEntryInfo.GetComponent<TweenAlpha>().PlayForward();
		}else{			
			wdChallengeEntryInfo.GetComponent<TweenAlpha>().PlayReverse();
		}
	}
	public void StartChallengePanelInactive(){
        // Only a fully transparent panel is deactivated, so a call made mid-fade keeps it active.
        if(wdChallengeEntryInfo.alpha == 0)
			NGUITools.SetActive(wdChallengeEntryInfo.gameObject, false);
	}

    public void PlayChallengeButton()
    {       
        GUILogic.StartChallenge();
    }

    public void CloseChallengeButton()
    {
        ShowStartChallengePanel(false);
    }

    private void UpdateTicketsVisual()
    {
        
        // With no tickets left, the counter, icon and background turn grey; any positive balance
        // restores white on black.
        if (Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) <= 0)
        {
            lbTicketsAmount.color = icTickets.color = Singleton<GUIUtils>.instance.GrisDeseleccionado;            
            spTicketsBackground.color = Singleton<GUIUtils>.instance.GrisClaroTickets;
        }
        else
        {
            lbTicketsAmount.color = icTickets.color = Singleton<GUIUtils>.instance.Blanco;            
            spTicketsBackground.color = Singleton<GUIUtils>.instance.Negro;
        }
    }

    private void UpdateBestScoreVisual(string bestScore)
    {
        lbBestScore.text = bestScore;
    }
    public void ShowCurrentLeaderBoards()
    {
        var ch = GUILogic.currentEntryPoint.GetCurrentChallengInfo();
        // The leaderboard UI opens only for challenges with leaderboards enabled.
        if (ch.leaderboards)
        {
            Singleton<ManagerSocial>.instance.ShowLeaderboardUI(UtilChallenge.GetLeaderBoardID(ch));
        }
    }

    public void OnRewindStateChange(bool rewinding)
    {
        // Any rewind state change, starting or ending, hides the panel without a fade.
        if (wdChallengeEntryInfo.gameObject.activeSelf)
        {
            wdChallengeEntryInfo.gameObject.SetActive(false);
        }
    }
    
}
