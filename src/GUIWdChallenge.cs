/*
 * Fills the map's challenge info widget and starts a challenge by paying tickets. UpdateGUI must
 * run first: it stores the POI and its ChallengeInfo, looks up the required car id, and fills the
 * title, icon, rewards, ticket balance and best score. FastTravel then picks the car and asks
 * ManagerBilling to buy at a ticket price, passing a callback that ends in _FastTravel.
 * _FastTravel sets the challenge state on the scene and car managers and calls the map
 * controller's FastTravel with GAME.
 */
using UnityEngine;

public class GUIWdChallenge : MonoBehaviour {

	//-------------------------------------------------------------------------------------------
	public UILabel lbTitle;
	//-------------------------------------------------------------------------------------------
	public UILabel lbScore;
	//-------------------------------------------------------------------------------------------
	public UILabel lbScoreTitle;
	//-------------------------------------------------------------------------------------------
	public UILabel icTrial;
	//-------------------------------------------------------------------------------------------
	[Header("Tickets")]
	//-------------------------------------------------------------------------------------------
	public UILabel lbTickets;
	//-------------------------------------------------------------------------------------------
	public UILabel icTickets;
	//-------------------------------------------------------------------------------------------
	public UISprite spTicketsBackground;
	//-------------------------------------------------------------------------------------------
	[Header("Map Controller")]
	//-------------------------------------------------------------------------------------------
	public GUIPnMapController guiPnMapController;

	//-------------------------------------------------------------------------------------------
	[Header("Referencias CocheNecesario")]
	//-------------------------------------------------------------------------------------------
	public UISprite spCarIcon;
	//-------------------------------------------------------------------------------------------
	private int carId;
	//-------------------------------------------------------------------------------------------

	//-------------------------------------------------------------------------------------------
	[Header("Referencias Premios")]
	//-------------------------------------------------------------------------------------------
	public GUIWdInfoReward[] guiWdInfoReward;
	//-------------------------------------------------------------------------------------------
	private ChallengeInfo chInfo;
	//-------------------------------------------------------------------------------------------
	private POIChallengeInfo poiInfo;
	//-------------------------------------------------------------------------------------------
	bool flagOneTime = false;
	//-------------------------------------------------------------------------------------------
	public void UpdateGUI(POIChallengeInfo ClickPoiInfo)
	{
		poiInfo = ClickPoiInfo;
		
		chInfo = ManagerChallenge.instance.FindChallengeInfoInstance(poiInfo.challengeType,poiInfo.challengeID);

		lbTitle.text = Localization.Get(chInfo.challengeLocalizationKey) + " " + Localization.Get(chInfo.challengeAuxName);
		icTrial.text = GUIUtils.instance.GetChallengeIconFromChallengeType(chInfo.challengeType);

		// A value above zero is the id of the car this challenge requires; zero or less means no
		// required car, and the car icon is hidden.
		carId = ManagerChallengeChronometer.instance.managerData.availablesChallenges[ chInfo.playerPrefsKey];

		if(carId >0)
		{
			// For example, carId 7 gives the sprite name CarIconAlpha_7.
			spCarIcon.spriteName = "CarIconAlpha_" + carId;
		}
		
		NGUITools.SetActive(spCarIcon.gameObject, carId > 0);
			
		
		// The list is read by position, so it needs at least one entry for each reward widget.
		var list = chInfo.slotsThimblerig.GetRoulettePrizeList();
	
		int i = 0;
		foreach(GUIWdInfoReward gIWdInfoReward in guiWdInfoReward)
		{
			gIWdInfoReward.UpdateItem( list[i]);
			i++;
		}
		
		// The balance is shown against a fixed 5, so 3 tickets reads 3/5. With zero or fewer
		// tickets, the icon, label and background switch to greyed colours.
		lbTickets.text = Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY).ToString() + "/5";
		
		if(Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) <= 0)
		{
			Color color;

			color = GUIUtils.instance.GrisDeseleccionado;
			icTickets.color = color;
			lbTickets.color = color;
			
			spTicketsBackground.color = GUIUtils.instance.GrisClaroTickets;
		}
		else
		{
			Color color;
			
			color = GUIUtils.instance.Blanco;
			icTickets.color = color;
			lbTickets.color = color;
			
			spTicketsBackground.color = GUIUtils.instance.Negro;

		}

		lbScore.text = chInfo.GetChallengeScore();
		
		// Sprint and Radar rank by time, so their score title reads as best time; every other type
		// reads as best score.
		switch (ClickPoiInfo.challengeType)
		{
		case ChallengeType.Sprint:
		case ChallengeType.Radar:
			lbScoreTitle.text = Localization.Get("events_best_time");
			break;
			
		default:
			lbScoreTitle.text = Localization.Get("events_score_best");
			break;
		}
	}

	#region FastTravel

	//-------------------------------------------------------------------------------------------
	public void FastTravel()
	{
		// A required car other than the current one must be unlocked; otherwise the denial popup
		// is launched for it. Outside the GAME scene that car is selected before buying. Inside
		// GAME the selection waits for the purchase callback GoChallengeWithAnotherCar. With no
		// required car, or when it is already the current car, the purchase starts with
		// _FastTravel directly. Every price uses the ticket count from the challenge DAO.
		if(carId > 0 && carId != GarageCarsManager.currentCarId) 
		{
			if(Singleton<ManagerCarInfo>.instance.GetCarInfoById(carId).IsUnlock())
			{
				if(ManagerScenes.instance.GetCurrentMainScene() != MainScene.GAME && !flagOneTime)
				{
					// flagOneTime stops this widget from starting a second purchase; nothing in
					// this class clears it.
					flagOneTime = true;
					ManagerCarLoader.instance.selectedCarInfo = Singleton<ManagerCarInfo>.instance.GetCarInfoById(carId);
					Singleton<ManagerBilling>.instance.Buy(_FastTravel, new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY));
				}
				else if(!flagOneTime)
				{
					flagOneTime = true;
					Singleton<ManagerBilling>.instance.Buy(GoChallengeWithAnotherCar, new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY));
				}
			}
			else
			{
				ManagerPopUps.instance.LaunchCarDeny(carId);
			}
		}
		else if (!flagOneTime)
		{
			flagOneTime = true;
			Singleton<ManagerBilling>.instance.Buy(_FastTravel, new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY));
		}
	}
	//-------------------------------------------------------------------------------------------

	void GoChallengeWithAnotherCar()
	{
		ManagerCarLoader.instance.selectedCarInfo = Singleton<ManagerCarInfo>.instance.GetCarInfoById(carId);
		_FastTravel();
	}
	//-------------------------------------------------------------------------------------------

	void _FastTravel()
	{
		// enterAChallenge blocks entering twice. The challenge info is stored, and the POI's
		// position with identity rotation is stored, before the map controller loads GAME. There,
		// loadChallenge (if ShowChallengeInfo set it) makes the controller set goToChallenge
		// instead of reporting a normal game start.
		if(!Singleton<ManagerChallenge>.instance.enterAChallenge)
		{
			Singleton<ManagerChallenge>.instance.enterAChallenge = true;
			Singleton<BackButton>.instance.enabled = false;
			ManagerScenes.instance.goToChallenge=true;
			ManagerScenes.instance.challengeInfo = chInfo;
			ManagerCarLoader.instance.lastPointInteractionable.position = poiInfo.position;
			ManagerCarLoader.instance.lastPointInteractionable.rotation = Quaternion.identity;
			guiPnMapController.selectedMainScene = MainScene.GAME;
			guiPnMapController.FastTravel();
		}
	}

	#endregion
}
