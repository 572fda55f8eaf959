/*
 * Drives the start-challenge panel for the entry point the player is at. InitializeChallengeData
 * stores the info and the required car id, and ShowStartChallengePanel labels the best result by
 * challenge type. StartChallenge charges tickets through ManagerBilling with a callback. The
 * callback either reloads the main scene with the required car or loads the challenge in place.
 */
using UnityEngine;

public class EntryPointGUILogic : MonoBehaviour
{
    #region Variables
    [HideInInspector]
    public EntryPointBehaviour currentEntryPoint;

    GameObject scenario;

    protected ChallengeInfo challengeInfo;
    public GUIWdChallengeEntryInfo GUIChallengeEntry;
    public UILabel lbMaxScore;

    private ChallengeInfo chInfo;
    private int carId;

    /// <summary>
    /// Blocks a second purchase while one is pending; it is cleared when a callback starts a
    /// challenge.
    /// </summary>
    private bool flagOneTime;

    #endregion

    void Awake()
    {
        // Registers this panel with ManagerChallenge as soon as it loads.
        Singleton<ManagerChallenge>.instance.startChallengePanel = this;
    }

    #region Methods

    public void StartChallenge()
    {
        bool canPlay = true;
        if (currentEntryPoint != null)
        {
            if (canPlay)
            {
                // A carId above 0 that differs from the selected car means the challenge needs
                // another car. For example, carId 5 with car 3 selected charges for switching to
                // car 5 if car 5 is unlocked, or shows a denial otherwise. A carId of 0 or -1
                // takes the normal path.
                if (carId > 0 && carId != Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID) // Challenge to normal car
                {
                    if (Singleton<ManagerCarInfo>.instance.GetCarInfoById(carId, false).IsUnlock() && !flagOneTime)
                    {
                        flagOneTime = true;
                        Singleton<ManagerBilling>.instance.Buy(GoChallengeWithAnotherCar, new Price[] { new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY) });
                    }
                    else
                    {
                        Singleton<ManagerPopUps>.instance.LaunchCarDeny(carId);
                    }
                }
                else if (!flagOneTime)
                {
                    flagOneTime = true;
                    Singleton<ManagerBilling>.instance.Buy(_startChallenge, new Price[] { new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY) });
                }
            }
        }
    }

    void GoChallengeWithAnotherCar()
    {
        // enterAChallenge stops a second callback from starting another challenge.
        if (!Singleton<ManagerChallenge>.instance.enterAChallenge)
        {
            flagOneTime = false;

            Singleton<ManagerChallenge>.instance.enterAChallenge = true;
            Singleton<ManagerScenes>.instance.goToChallenge = true;
            Singleton<ManagerScenes>.instance.challengeInfo = chInfo;
            Singleton<ManagerCarLoader>.instance.selectedCarInfo = Singleton<ManagerCarInfo>.instance.GetCarInfoById(carId, false);
            // The pending info and goToChallenge survive the main scene reload, and
            // ChallengeEntryPointController.OnEnable resumes the challenge from them.
            Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.GAME, true);
        }
    }

    public void _startChallenge()
    {
        if (!Singleton<ManagerChallenge>.instance.enterAChallenge)
        {
            flagOneTime = false;
            NGUITools.SetActive(GUIChallengeEntry.wdChallengeEntryInfo.gameObject, false);
            Singleton<BackButton>.instance.enabled = false;
            Singleton<ManagerChallenge>.instance.enterAChallenge = true;
            ChallengeEntryPointController.instance.LoadChallenge(chInfo);
            HideStartChallengePanel();

            // Stores where the car returns when the challenge ends; the rotation is reset to
            // identity rather than copied from the entry point.
            if (currentEntryPoint.cluster >= 0)
            {
                Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position = currentEntryPoint.transform.position;
                Singleton<ManagerCarLoader>.instance.lastPointInteractionable.rotation = Quaternion.identity;
            }
        }
    }
    
    public void InitializeChallengeData(ChallengeInfo chInfo, int carId)
    {
        this.chInfo = chInfo;
        this.carId = carId;

        this.GUIChallengeEntry.GUILogic = this;
        this.GUIChallengeEntry.SetStartChallengeData(chInfo, carId);
    }

    public void ShowStartChallengePanel()
    {
        if (chInfo != null)
        {
            // Sprint and Radar are ranked by time, and every other type by score.
            switch (chInfo.challengeType)
            {
                case ChallengeType.Sprint:
                case ChallengeType.Radar:
                    lbMaxScore.text = Localization.Get("events_best_time");
                    break;
                default:
                    lbMaxScore.text = Localization.Get("events_score_best");
                    break;
            }
        }

        this.GUIChallengeEntry.ShowStartChallengePanel(true);
    }

    public void HideStartChallengePanel()
    {
        this.GUIChallengeEntry.ShowStartChallengePanel(false);
    }

    #endregion
}
