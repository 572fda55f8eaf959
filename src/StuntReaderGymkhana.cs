/*
 * Scores a gymkhana challenge from stunts as timed combos. RecordStun adds points to the open
 * combo and restarts a 4-second cooldown. FixedUpdate closes the combo when the cooldown expires
 * and banks partialPoints times the multiplier into totalPoints, while Update pushes the running
 * scores to the gymkhana GUI. Initialize must run first to wire the GUI, configuration and
 * detector, and nothing scores unless StartChallenge has set the shared challengeUnderway flag.
 */
using UnityEngine;

public class StuntReaderGymkhana : StuntReader
{
    #region --- MIEMBROS PUBLICOS ---

    public GUI_ChallengeGymkana guiChallangeGymkana;
    #endregion

    #region --- MIEMBROS PRIVADOS ---
    private GymkanaChallengeConfiguration challengeConfiguration = new GymkanaChallengeConfiguration();
    private GymkhanaChallenge gymkhanaChallenge;

    [Header("Cool Down Timer")]
    private float coolDownTimeCounter;
    private bool stuntComboInProgress;

    [Header("Points Counter")]
    public ScoreGymkhanaChallengeInfo challengeScore;

    private float multiplierIncrementTimeCounter;
    private bool multiplierTimeActive;
    #endregion

    #region --- METODOS PUBLICOS ---

    public void Initialize(GymkanaChallengeConfiguration config, GUI_ChallengeController challengeGui, GymkhanaChallenge gymkhanaChallenge)
    {
        guiChallangeGymkana = challengeGui.guiChallengeGymkana;
        challengeConfiguration = config;
        this.gymkhanaChallenge = gymkhanaChallenge;
        // The multiplier starts at 1 so the first banked combo is not zeroed.
        challengeScore.multiplier = 1;
        dratavioStuntDetect = FindObjectOfType<DRATAVIOStuntDetect>();
        dratavioStuntDetect.SetStuntReader(this);
    }

    void Update()
    {
        if (challengeUnderway)
        {
            guiChallangeGymkana.UpdateScores(challengeScore.totalPoints, challengeScore.partialPoints, challengeScore.multiplier);
        }
    }

    public override void StartChallenge()
    {
        challengeUnderway = true;
    }

    public override void StopChallenge()
    {
        challengeUnderway = false;
    }

    public ScoreGymkhanaChallengeInfo GetPoints()
    {
        // Folds the open combo into totalPoints and returns the same score object. partialPoints
        // is not cleared, so every call adds it again.
        challengeScore.totalPoints += challengeScore.partialPoints * challengeScore.multiplier;

        return challengeScore;
    }

    /// <summary>
    /// Zeroes every score field. The multiplier defaults to 1, not 0, since banking multiplies by
    /// it.
    /// </summary>
    public void ResetAllPoints(int multiplier = 1)
    {
        challengeScore.totalPoints = 0;
        challengeScore.jumpScore = 0;
        challengeScore.driftScore = 0;
        challengeScore.barrelRollScore = 0;
        challengeScore.completed = false;
        challengeScore.destroyScore = 0;
        challengeScore.multiplier = multiplier;
        challengeScore.partialPoints = 0;
        challengeScore.scratchScore = 0;
        challengeScore.speedScore = 0;
    }

    public override void RegisterStun(StunType stun, float quantity)
    {
        // Only previews points on the GUI; the score itself changes in RecordStun.
        float points = 0;
       
        if (challengeUnderway)
        {
            switch (stun)
            {
                case StunType.Drift:
                    // Drift earns 5 per unit, rounded, so 2.34 gives round(11.7) = 12.
                    points = Mathf.Round(quantity * 5f);
                    guiChallangeGymkana.RegisterDriftScore(points);
                    break;

                case StunType.Air:
                    points = Mathf.Round(quantity * 250f);
                    guiChallangeGymkana.RegisterJumpScore(points);
                    break;

                case StunType.Speeding:
                    break;

                case StunType.Scratch:
                    break;

                case StunType.Destroy:
                    break;

                case StunType.BarrelRoll:

                    break;
            }
        }
    }

    public override void RecordStun(StunType stun, float quantity)
    {
        float points = 0;

        if (challengeUnderway)
        {
            switch (stun)
            {
                case StunType.Drift:
                    // Same rates as RegisterStun: an Air quantity of 0.8 gives round(200) = 200
                    // points.
                    points = Mathf.Round(quantity * 5f); 
                    challengeScore.partialPoints += points;
                    challengeScore.driftScore += points;
                    guiChallangeGymkana.UpdateDriftScore(points);
                    break;

                case StunType.Air:
                    points = Mathf.Round(quantity * 250f);
                    challengeScore.partialPoints += points;
                    challengeScore.jumpScore += points;
                    guiChallangeGymkana.UpdateJumpScore(points);
                    break;

                case StunType.Scratch:
                    break;

                case StunType.Destroy:
                    break;

                case StunType.BarrelRoll:
                    break;

                // Speeding and any unlisted stunt leave the cooldown running. Scratch, Destroy and
                // BarrelRoll add nothing but still extend the combo.
                default:    // other stunts do not add points
                    return;
            }

            ResetCoolDownTimer();

            ComboIsActive();
        }
    }

    #endregion
    #region --- METODOS PRIVADOS ---

    private void FixedUpdate()
    {
        if (stuntComboInProgress && challengeUnderway)
        {
            coolDownTimeCounter += Time.fixedDeltaTime;
            
            // Four seconds of fixed steps without a recorded stunt close the combo.
            if (coolDownTimeCounter >= 4.0f)
            {
                EndPointsCombo();
                ResetCoolDownTimer();
            }

            // The flag is cleared after one step, so the counter grows by one fixed step for each
            // FixedUpdate that follows a recorded stunt. At 0.02 s per step it takes 150 such
            // steps to reach 3, and then the multiplier rises, capped at 10. The counter is not
            // reset when a combo ends.
            if (multiplierTimeActive)
            {
                multiplierIncrementTimeCounter += Time.fixedDeltaTime;
                if (multiplierIncrementTimeCounter >= 3.0f && challengeScore.multiplier < 10)
                {
                    challengeScore.multiplier++;
                    multiplierIncrementTimeCounter = 0;
                }
                multiplierTimeActive = false;
            }
    
        }
    }

    private void ResetCoolDownTimer()
    {
        coolDownTimeCounter = 0;
    }

    private void EndPointsCombo()
    {
        stuntComboInProgress = false;
        // For example, 300 partial points at multiplier 3 add 900 to totalPoints, and the combo
        // restarts at multiplier 1.
        challengeScore.totalPoints += challengeScore.partialPoints * challengeScore.multiplier;
        challengeScore.multiplier = 1;
        challengeScore.partialPoints = 0;
    }

    private void ComboIsActive()
    {
        stuntComboInProgress = true;
        multiplierTimeActive = true;
    }

    #endregion


}
