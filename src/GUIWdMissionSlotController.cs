/*
 * Draws one mission slot and lets the player claim or skip it. Init binds a MissionSlot and builds
 * the view. Each UpdateData call refreshes the timer and, when the stored state changes, rebuilds
 * the view partway through a short animation. InitSlotGUI picks the visible widgets and colours
 * for IN_PROGRESS, COMPLETED or WAITING and fills in the name, description and progress text.
 * Claims pay hard currency through the GetReward coroutine, doubled after a rewarded video. The
 * mustClaim flag lets OnDisable time out a mission whose claim was cut off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIWdMissionSlotController : MonoBehaviour {
		
	[SerializeField]
	MissionSlot slot;

    //Titulo
    [Header("Titulo")]	
    public UILabel lbMissionName;
    public UIWidget wdCompleted;
    public UIWidget wdCompletedBot;
    public UIWidget wdNextMission;
    public UILabel lbChronometer;
    public UISprite spFillCircle;
    public UILabel lbInfo;
    public UILabel lbNextMission;
    public UILabel icCircle;
    
    //Botones
    [Header("Botones")]	
    public UIWidget wdClaimButtons;
    public UIWidget wdSkipButton;

    //Progreso
    [Header("Progreso")]
    public UIWidget wdProgess;
    public UILabel lbProgress;
    public UISprite spFill;
    public UILabel lbRewardAmount;
	
	/// <summary>
	/// True only between the start and the end of GetReward.
	/// </summary>
	bool mustClaim = false;

    //Elementos coloreables
    [Header("Elementos coloreables")]
    public UISprite spCronoBase;
    public UISprite spBorder;
    public UISprite spBase;
    public UILabel lbMissionIcon;
    public UILabel lbCircleIcon;

    //Referencias a AudioSources
    [Header("Referencias AudioSources")]
    public AudioSource clipCover;
    public AudioSource clipBright;
	
	/// <summary>
	/// GetProgress writes target and value, and InitSlotGUI reads target for the description;
	/// labelText keeps the last progress text.
	/// </summary>
	float target, value;
	string labelText;

	/// <summary>
	/// State last seen by UpdateData; when it differs from the stored state, the animated rebuild
	/// runs.
	/// </summary>
	MissionState currentState = MissionState.UNASSIGNED;

	public void OnEnable(){
		mustClaim = false;
		// Taking the state here means a change made while the slot was hidden does not animate
		// when it reappears.
		if(slot)
			currentState = slot.data.missionDataPrefs.state;
	}
	
	void OnDisable(){
		// Disabling stops running coroutines, so a claim interrupted during GetReward's wait is
		// timed out here as claimed.
		if(mustClaim){
			slot.MissionTimeOut(Analitycs_MISSION_TYPE.CLAIMED, true);
		}

        if (GUIWdTopBar.instance)
        {
            // The top-bar badge shows whether any mission is still ready to claim.
            NGUITools.SetActive(GUIWdTopBar.instance.wdMissionsNotification.gameObject, Singleton<MissionsManager>.instance.MissionReadyToClaim());
        }
	}

    public void Init(MissionSlot slot)
    {
        this.slot = slot;
        InitSlotGUI();
        currentState = slot.data.missionDataPrefs.state;
    }

    #region Claim/Skip
    public void Claim(){
		if(slot)
        {	
			// The claim buttons are hidden at once, so another tap cannot start a second reward
			// coroutine.
			NGUITools.SetActive(wdClaimButtons.gameObject, false);
            lbRewardAmount.GetComponent<TweenScale>().PlayForward();
            lbRewardAmount.text = slot.mission.missionDataPrefs.rewardData.amount.ToString("N0", Singleton<GUIUtils>.instance.ci);

			// The coroutine is started by its name, so renaming GetReward stops it being found at
			// run time.
			StartCoroutine("GetReward",false);
		}
	}

    public void ClaimByVideoReward()
    {
        // ClaimTwice is passed as the callback, so the doubled claim goes through the ad manager.
        Singleton<ManagerAds>.instance.LoadVideoReward(ClaimTwice);
    }

    public void ClaimTwice()
    {
        if (slot)
        {
            NGUITools.SetActive(wdClaimButtons.gameObject, false);
            lbRewardAmount.GetComponent<TweenScale>().PlayForward();

            StartCoroutine("GetReward", true);
            Singleton<ManagerAnalitycs>.instance.IncentivedVideoPlayed(Analitycs_INCENTIVE_VIDEO_TYPE.CURRENCY_X2, slot.mission.missionDataPrefs.rewardData.amount);
        }
    }

    public IEnumerator GetReward(bool doubleReward)
    {
        mustClaim = true;
        // Payment follows an unscaled 0.1 s wait, so it also proceeds while the game is paused.
        yield return StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(0.1f));
        
        Mission mission = slot.mission;
        if (!doubleReward)
        {
            Singleton<ManagerBilling>.instance.Give(CurrencyType.HARD_CURRENCY, slot.mission.missionDataPrefs.rewardData.amount);
            slot.MissionTimeOut(Analitycs_MISSION_TYPE.CLAIMED, false);
            
        }
        else
        {            
            // A reward amount of 50 pays 100 here.
            Singleton<ManagerBilling>.instance.Give(CurrencyType.HARD_CURRENCY, slot.mission.missionDataPrefs.rewardData.amount * 2);
            slot.MissionTimeOut(Analitycs_MISSION_TYPE.CLAIMED,true);
        }
        mustClaim = false;
        if (GUIWdTopBar.instance)
        {
            NGUITools.SetActive(GUIWdTopBar.instance.wdMissionsNotification.gameObject, Singleton<MissionsManager>.instance.MissionReadyToClaim());
        }       
    }
	public void SkipByVideoReward(){
		Singleton<ManagerAds>.instance.LoadVideoReward(Skip);
	}
	
    private void Skip(){
        if (slot){
			// Resetting to UNASSIGNED lets the next UpdateData animate whatever state the slot
			// holds after the time-out, unless that state is also UNASSIGNED.
			currentState = MissionState.UNASSIGNED;
            slot.MissionTimeOut(Analitycs_MISSION_TYPE.SKIP, false);
		    //Analytics
			Singleton<ManagerAnalitycs>.instance.IncentivedVideoPlayed(Analitycs_INCENTIVE_VIDEO_TYPE.SKIP,0);
		}
	}
    #endregion
	
	public void UpdateData(){
        if (slot){
			lbChronometer.text = slot.GetTime();
			spFillCircle.fillAmount = slot.GetFillTimeAmount();
			
			// A new state plays the scale and alpha tweens at once and rebuilds the widgets 0.18 s
			// later, so the content swaps partway through the animation; entering IN_PROGRESS
			// plays clipBright and entering WAITING plays clipCover.
			if(currentState != slot.data.missionDataPrefs.state){
				currentState = slot.data.missionDataPrefs.state;
				GetComponent<TweenScale>().PlayForward();
				GetComponent<TweenAlpha>().PlayForward();
                StartCoroutine(WaitAndUpdateUI());
				
				if(currentState == MissionState.IN_PROGRESS){
					clipBright.Play();
				}else if(currentState == MissionState.WAITING){
					clipCover.Play();
				}
			}
		}
	}

    IEnumerator WaitAndUpdateUI()
    {
        yield return StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(0.18f));
        InitSlotGUI();
    }

	public void InitSlotGUI()
    {
        if (slot)
        {
			// WAITING hides the name, progress and info and shows the next-mission widgets with
			// the timer; COMPLETED shows the completed marks and claim buttons and hides the
			// timer; IN_PROGRESS shows the skip button, progress, info and timer.
			MissionState state = slot.mission.missionDataPrefs.state;

			//Ocultos por estado
			NGUITools.SetActive(lbMissionName.gameObject, state != MissionState.WAITING);
			NGUITools.SetActive(wdCompleted.gameObject, state == MissionState.COMPLETED);
			NGUITools.SetActive(wdCompletedBot.gameObject, state == MissionState.COMPLETED);
			NGUITools.SetActive(wdNextMission.gameObject, state == MissionState.WAITING);
			NGUITools.SetActive(wdClaimButtons.gameObject, state == MissionState.COMPLETED);
			NGUITools.SetActive(wdSkipButton.gameObject, state == MissionState.IN_PROGRESS);
			NGUITools.SetActive(wdProgess.gameObject, state != MissionState.WAITING);
			NGUITools.SetActive(lbChronometer.gameObject, state != MissionState.COMPLETED);
			NGUITools.SetActive(spFillCircle.gameObject, state != MissionState.COMPLETED);
			NGUITools.SetActive(lbInfo.gameObject, state != MissionState.WAITING);
			NGUITools.SetActive(lbNextMission.gameObject, state == MissionState.WAITING);

            // Must run before the texts below, since it sets the target used in the description.
            GetProgress();

            if (slot.mission.missionData.mission == MissionType.DESTROY_BREAKABLES)
            {
                // For breakable missions, auxiliarValue holds the breakable type as a number,
                // truncated to int before the enum cast; its name fills the title and the second
                // placeholder of the description.
                var bt = (MissionBreakableType)(int)(slot.mission.missionData.auxiliarValue);

                lbMissionName.text = string.Format(Localization.Get(GUIUtils.MissionToKey(slot.mission.missionData.mission)), Singleton<GUIUtils>.instance.GetBreakableStringFromBreakableMission(bt));
                lbInfo.text = string.Format(Localization.Get(GUIUtils.MissionToDescriptionKey(slot.mission.missionData.mission)), GetValueWithUnits(target, true), Singleton<GUIUtils>.instance.GetBreakableStringFromBreakableMission(bt));
            }
            else
            {
                lbMissionName.text = Localization.Get(GUIUtils.MissionToKey(slot.mission.missionData.mission));
                lbInfo.text = string.Format(Localization.Get(GUIUtils.MissionToDescriptionKey(slot.mission.missionData.mission)), GetValueWithUnits(target, true));                
            }
            
			lbRewardAmount.text = slot.mission.missionDataPrefs.rewardData.amount.ToString("N0", Singleton<GUIUtils>.instance.ci);
			
			switch(slot.mission.missionDataPrefs.state){

				case MissionState.IN_PROGRESS:
					UpdateGUIActived();
					break;
				case MissionState.COMPLETED:
					UpdateGUICompleted();
					break;
				case MissionState.WAITING:
					UpdateGUIWaiting();
					break;
			}
			spBase.alpha=0.85f;
		}
	}

	#region "Colors"
	public void UpdateGUIWaiting()
    {
       
        spBase.color = Singleton<GUIUtils>.instance.MisionRojoFondo;
        spFillCircle.color = spCronoBase.color = Singleton<GUIUtils>.instance.MisionRojoTitulo;
        lbCircleIcon.color = lbMissionIcon.color = spBorder.color = Singleton<GUIUtils>.instance.MisionRojoBorde;
        icCircle.text="€";
	}
	
	public void UpdateGUICompleted(){
        spBase.color = spFill.color = lbProgress.color = spFill.color = Singleton<GUIUtils>.instance.MisionVerdeBase;
		spCronoBase.color= Singleton<GUIUtils>.instance.MisionVerdeTitulo;
        lbCircleIcon.color= lbMissionIcon.color = spBorder.color = Singleton<GUIUtils>.instance.MisionVerdeMuyBorde;
		icCircle.text="%";
        lbInfo.color = Singleton<GUIUtils>.instance.Blanco;
    }
	
	public void UpdateGUIActived(){

        spBase.color = spFill.color = Singleton<GUIUtils>.instance.MisionNaranjaBase;
        spCronoBase.color = spBorder.color = Singleton<GUIUtils>.instance.MisionNaranjaBorde;
        lbCircleIcon.color = lbMissionIcon.color = lbInfo.color = Singleton<GUIUtils>.instance.MisionMarronIcono;
        spFillCircle.color = Singleton<GUIUtils>.instance.MisionNaranjaCrono;
        lbProgress.color=Singleton<GUIUtils>.instance.Blanco;
        // The in-progress circle shows the mission's own icon key, while the other states set
        // fixed text.
        icCircle.text = Singleton<GUIUtils>.instance.GetIconKeyFromMission(slot.mission.missionData.mission);

	}
	#endregion
	
	private void GetProgress(){		
		
		target = slot.mission.missionData.targetValue;

		// A completed mission shows a full bar whatever currentValue holds.
		if (slot.mission.missionDataPrefs.state == MissionState.COMPLETED)
			value = target;			
		else
        {
			value = slot.mission.missionDataPrefs.currentValue;            
        }

		labelText = GetValueWithUnits(value,true)
				+ " / " +GetValueWithUnits(target,true);
		
		lbProgress.text = labelText;
		// A currentValue of 250 against a target of 1000 gives "250 / 1000" and a fill of 0.25 for
		// a mission that is not about distance.
		spFill.fillAmount = value/target;
	}
	
    private string GetValueWithUnits(float target, bool units = false){
		switch(slot.mission.missionData.mission){
			case MissionType.DRIVEN_DISTANCE:
			case MissionType.DRIFT_DISTANCE:
				// Distance missions go through the metres converter into the player's units; every
				// other type is truncated to a whole number, so 12.7 shows as "12".
				return Converter.MetersToCurrentUnits(target,true,units);
			default:
				return ((int)target).ToString();
		}
	}	
}
