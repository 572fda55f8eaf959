/*
 * Starts a challenge by recording its info in the scene manager and loading its scene additively.
 * Once the scene manager reports the loaded Challenge, the controller passes the info to that
 * Challenge's InitializeChallenge. The handler unsubscribes itself after one non-null delivery.
 * OnEnable resumes a challenge that is still pending in the scene manager.
 */
using UnityEngine;

public class ChallengeEntryPointController : MonoBehaviour
{
    private static ChallengeEntryPointController _instance;
    /// <summary>
    /// Found in the scene on first use and cached after that.
    /// </summary>
    public static ChallengeEntryPointController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ChallengeEntryPointController>();
            }
            return _instance;
        }
    }

    public EntryPointBehaviour[] entryPoints;
    public ChallengeInfo challengeInfo;

    void OnEnable()
    {
        // EntryPointGUILogic sets both fields before it reloads the main scene, so a challenge
        // requested there resumes here.
        if (Singleton<ManagerScenes>.instance.challengeInfo && Singleton<ManagerScenes>.instance.goToChallenge)
        {
            LoadChallenge(Singleton<ManagerScenes>.instance.challengeInfo);
        }
    }

    void OnDisable()
    {
        ManagerScenes.OnFinishedLoadingChallenge -= InitializeChallenge;
    }

    public void LoadChallenge(ChallengeInfo challengeInfo)
    {
        this.challengeInfo = challengeInfo;

        Singleton<ManagerScenes>.instance.goToChallenge = true;
        Singleton<ManagerScenes>.instance.challengeInfo = challengeInfo;
        ManagerScenes.OnFinishedLoadingChallenge += InitializeChallenge;

        Singleton<ManagerScenes>.instance.LoadAditiveScene(new AditiveScene(challengeInfo.challengeScene, AdvScene.CHALLENGE), true);
    }

    private void InitializeChallenge(Challenge challenge)
    {
        // A null challenge keeps the subscription in place, so a later delivery can still
        // initialize the challenge.
        if (challenge != null)
        {
            challenge.InitializeChallenge(challengeInfo);
            ManagerScenes.OnFinishedLoadingChallenge -= InitializeChallenge;
        }
    }
}
