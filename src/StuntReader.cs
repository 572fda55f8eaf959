using UnityEngine;

/// <summary>
/// Base receiver for stunts reported by DRATAVIOStuntDetect; each game mode overrides how stunts become
/// points or mission progress.
/// </summary>
public class StuntReader : MonoBehaviour
{
    #region --- MIEMBROS PROTEGIDOS ---
    protected DRATAVIOStuntDetect dratavioStuntDetect;
    protected MissionRecorder missionRecorder;
    /// <summary>
    /// Static, so starting a challenge in one reader is seen by every reader, including the
    /// free-mode one.
    /// </summary>
    protected static bool challengeUnderway = false;
    #endregion

    #region --- MÉTODOS PUBLICOS ---
    /// <summary>
    /// Registers this reader with the stunt detector; the last reader initialised is the one that
    /// receives stunts.
    /// </summary>
    public void Initialize()
    {
        dratavioStuntDetect = FindObjectOfType<DRATAVIOStuntDetect>();
        dratavioStuntDetect.stuntReader = this;

        missionRecorder = FindObjectOfType<MissionRecorder>();
    }

    public virtual void StartChallenge()
    {
        challengeUnderway = true;
    }

    public virtual void StopChallenge()
    {
        challengeUnderway = false;
    }

    public virtual void RegisterStun(StunType stun, float quantity)
    {
    }

    public virtual void RecordStun(StunType stun, float quantity)
    {
    }
    #endregion




}
