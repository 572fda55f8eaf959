/*
 * Turns stunts reported in free driving into mission progress on the scene's MissionRecorder.
 * Start hooks the Scene2GameLogic mode events, so the component disables itself on entering a
 * challenge and re-enables and re-initialises on returning to free mode. Breakable-object hits
 * arrive through a static event only while it is enabled. Nothing is recorded without internet, or
 * while the static challengeUnderway flag shared by every StuntReader is set.
 */
using UnityEngine;

public class StuntReaderFreeMode : StuntReader
{
    #region --- METODOS MONO ---
    void OnEnable()
    {
        DRATAVIOStuntDetect.OnBreakableObjectHit += OnBreakableObjectHit;
    }

    void OnDisable()
    {
        DRATAVIOStuntDetect.OnBreakableObjectHit -= OnBreakableObjectHit;
    }


    /// <summary>
    /// The mode handlers are removed here and not in OnDisable, because Deactivate disables the
    /// component and Activate must still reach it afterwards.
    /// </summary>
    void OnDestroy()
    {
        Scene2GameLogic.OnChallengeModeEnter -= Deactivate;
        Scene2GameLogic.OnFreeModeEnter -= Activate;

    }
    #endregion

    #region --- MÉTODOS PUBLICOS ---
    void Activate()
    {
        this.enabled = true;

        // Sets the detector's stuntReader back to this component and looks up the MissionRecorder
        // again.
        Initialize();
    }

    void Deactivate()
    {
        this.enabled = false;
    }
    #endregion

    #region --- METODOS ---
    // Use this for initialization
    void Start()
    {
        Scene2GameLogic.OnChallengeModeEnter += Deactivate;
        Scene2GameLogic.OnFreeModeEnter += Activate;
        Initialize();
    }

    // Update is called once per frame
    void Update()
    {
        // challengeUnderway is static, so a challenge started through any reader also switches
        // this one off.
        if (challengeUnderway)
        {
            this.enabled = false;
        }
    }

    public override void RegisterStun(StunType stun, float quantity)
    {

        if (!Singleton<ManagerTime>.instance.isInternetAvailable) return;

        float points = 0;

        // Air feeds the jump missions and Scratch feeds the scratch count; other stunts record
        // nothing here.
        if (!challengeUnderway)
        {
            switch (stun)
            {
                case StunType.Drift:
                    break;

                case StunType.Air:
                    missionRecorder.UpdateJumpTimeAtOnce(quantity);
                    missionRecorder.UpdateJumpTimeMissions(quantity);
                    missionRecorder.UpdateJumpCounter(quantity);
                    break;

                case StunType.Speeding:
                    points = Mathf.Round(quantity);
                    break;

                case StunType.Scratch:
                    missionRecorder.UpdateScratchCountMissions(quantity);
                    break;

                case StunType.Destroy:
                    break;

                case StunType.Drive:
                    break;

                case StunType.Burnout:
                    break;
            }
        }
    }

    public override void RecordStun(StunType stun, float quantity)
    {
        if (!Singleton<ManagerTime>.instance.isInternetAvailable) return;

        // Continuous stunts: Drift and Drive feed distance missions, and Speeding and Burnout feed
        // time missions.
        if (!challengeUnderway)
        {
            switch (stun)
            {
                case StunType.Drift:
                    missionRecorder.UpdateDriftDistanceMissions(quantity);
                    break;

                case StunType.Air:
                    break;

                case StunType.Speeding:
                    if (missionRecorder) missionRecorder.UpdateSpeedLimitTimeMissions(quantity);
                    break;

                case StunType.Scratch:
                    break;

                case StunType.Destroy:
                    break;

                case StunType.Drive:
                    missionRecorder.UpdateDriveDistanceMissions(quantity);
                    break;

                case StunType.Burnout:
                    if (missionRecorder) missionRecorder.UpdateBurnotTimeAtOnceMissions(quantity);
                    break;
            }
        }
    }

    public void OnBreakableObjectHit(BreakablePropValue breakableInfo)
    {
        // This checks only internet. During challenges the handler is off because the component is
        // disabled.
        if (!Singleton<ManagerTime>.instance.isInternetAvailable) return;

        missionRecorder.UpdateObjectDestruction(breakableInfo.breakablePropType);
    }

    #endregion
}
