/*
 * Feeds objects destroyed during a search challenge into SearchChallenge scoring. While
 * challengeUnderway is set, a Destroy stunt with a negative quantity counts as a trap and a
 * positive one as a hit. Every other stunt does nothing, and so does RegisterStun. Initialize must
 * supply the challenge before any Destroy arrives.
 */
using UnityEngine;

public class StuntReaderSearch : StuntReader
{
    #region --- MIEMBROS PRIVADOS ---
    private SearchChallenge searchChallenge = null;
    public ScoreSearchChallengeInfo challengeScore;

    #endregion

    #region --- METODOS PUBLICOS ---

    public void Initialize(SearchChallenge searchChallenge)
    {
        this.searchChallenge = searchChallenge;
        dratavioStuntDetect = FindObjectOfType<DRATAVIOStuntDetect>();
        dratavioStuntDetect.SetStuntReader(this);
    }

    public override void StartChallenge()
    {
        challengeUnderway = true;
    }

    public override void StopChallenge()
    {
        challengeUnderway = false;
    }

    /// <summary>
    /// Returns challengeScore as set elsewhere; this class never writes it.
    /// </summary>
    public ScoreSearchChallengeInfo GetPoints()
    {
        return challengeScore;
    }

    public override void RegisterStun(StunType stun, float quantity)
    {
    }

    public override void RecordStun(StunType stun, float quantity)
    {
        if (challengeUnderway)
        {
            switch (stun)
            {
                case StunType.Drift:
                    break;

                case StunType.Air:
                    break;

                case StunType.Speeding:
                    break;

                case StunType.Scratch:
                    break;

                case StunType.Destroy:
                    // A quantity of exactly 0 reaches neither method.
                    if (quantity < 0) {
                        searchChallenge.UpdateScoreTrap(quantity);
                    }
                    else if (quantity > 0)
                    {
                        searchChallenge.UpdateScoreHit(quantity);
                    }
                    break;
            }

        }
    }

    #endregion


}
