/*
 * Base behaviour for a challenge: it loads and unloads the optional circuit and props additive
 * scenes, moves and unlocks the selected car, and raises a static completion event.
 * ChallengeEntryPointController calls InitializeChallenge once the challenge scene has loaded.
 * RetryChallenge unloads the scenes and asks that controller to load the same info again.
 * ExitChallenge clears the challenge flags and unloads the scenes. Subclasses override the virtual
 * steps and call the base versions. Most state lives in shared singletons for the car loader, the
 * scene manager and the player prefs.
 */
using UnityEngine;

public delegate void ChallengeCompletedCallBack();

public class Challenge : MonoBehaviour
{
    /// <summary>
    /// Static, so handlers outlive any single challenge instance; it is invoked only when
    /// OnCompleteChallenge gets a success.
    /// </summary>
    public static event ChallengeCompletedCallBack OnChallengeCompleted;

    public CountDownTimer chronometer;
    public ChallengeInfo info;

    public string circuitAdditiveSceneName;
    public string playablePropsAdditiveSceneName;
    [Header("Start Point")]
    public Transform startPoint;

    /// <summary>
    /// Subclasses call this from OnEnable to hand this challenge to the scene manager's
    /// finished-loading step.
    /// </summary>
    public virtual void OnEnableChallengue(Challenge challenge)
    {
        Singleton<ManagerScenes>.instance.LaunchOnFinishedLoadingChallenge(challenge);
    }

    /// <summary>
    /// Counts how many of the two optional additive scenes are configured, giving 0, 1 or 2; for
    /// example, a circuit name with an empty props name gives 1.
    /// </summary>
    public int EsceneToLoad
    {
        get
        {
            int value = 0;
            if (!string.IsNullOrEmpty(circuitAdditiveSceneName))
            {
                value++;
            }
            if (!string.IsNullOrEmpty(playablePropsAdditiveSceneName))
            {
                value++;
            }
            return value;
        }
    }

    #region Methods
    public virtual void InitializeChallenge(ChallengeInfo ch_info)
    {
        // Clears any touch input left over from free driving; MobileInput may be absent, hence the
        // check.
        MobileInput inputController = FindObjectOfType<MobileInput>();
        if (inputController) inputController.ResetInput();

        MobileInputGet input = FindObjectOfType<MobileInputGet>();
        // Driving input stays off until UnLockCar turns it back on, so the car cannot be driven
        // while the challenge is being set up.
        input.enabled = false;

        info = ch_info;

        // Each scene name is optional; a null or empty name skips loading that scene.
        if (!string.IsNullOrEmpty(circuitAdditiveSceneName))
        {
            Singleton<ManagerScenes>.instance.LoadAditiveScene(new AditiveScene(circuitAdditiveSceneName, AdvScene.CHALLENGE), false);
        }

        if (!string.IsNullOrEmpty(playablePropsAdditiveSceneName))
        {
            Singleton<ManagerScenes>.instance.LoadAditiveScene(new AditiveScene(playablePropsAdditiveSceneName, AdvScene.CHALLENGE), false);
        }

        // Challenge mode is flagged before the free-mode additive scenes are removed.
        Singleton<ManagerPlayerPrefs>.instance.isInChallengeMode = true;
        Scene2GameLogic.instance.RemoveditiveOnChalengeEnter();
    }

    public virtual void RetryChallenge(bool isFinished)
    {
        MobileInput inputController = FindObjectOfType<MobileInput>();
        if (inputController) inputController.ResetInput();

        MobileInputGet input = FindObjectOfType<MobileInputGet>();
        input.enabled = false;

        // Unloads the same scenes InitializeChallenge loaded, plus the challenge scene itself, so
        // the reload below starts from nothing.
        if (!string.IsNullOrEmpty(circuitAdditiveSceneName))
        {
            Singleton<ManagerScenes>.instance.UnloadSceneAditive(new AditiveScene(circuitAdditiveSceneName, AdvScene.CHALLENGE));
        }
        if (!string.IsNullOrEmpty(playablePropsAdditiveSceneName))
        {
            Singleton<ManagerScenes>.instance.UnloadSceneAditive(new AditiveScene(playablePropsAdditiveSceneName, AdvScene.CHALLENGE));
        }

        if (!string.IsNullOrEmpty(info.challengeScene))
        {
            Singleton<ManagerScenes>.instance.UnloadSceneAditive(info.challengeScene);
        }

        // Reloading through the controller repeats the whole load-then-initialize path with the
        // stored info.
        ChallengeEntryPointController.instance.LoadChallenge(info);
    }

    /// <summary>
    /// Puts the car back at the last interaction point, which EntryPointGUILogic sets to the entry
    /// point's position when a challenge starts, and zeroes the car's linear and angular velocity.
    /// </summary>
    public virtual void RepositionCarOnExitPoint()
    {
        Vector3 position = Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position;
        Quaternion rotation = Singleton<ManagerCarLoader>.instance.lastPointInteractionable.rotation;

        Transform carTransform = Singleton<ManagerCarLoader>.instance.selectedCarTransform;
        carTransform.position = position;
        carTransform.rotation = rotation;

        Singleton<ManagerCarLoader>.instance.selectedCarStatus.ResetCameraPosition();
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.carRigidbody.velocity = Vector3.zero;
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.carRigidbody.angularVelocity = Vector3.zero;
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.ResetCameraPosition();
    }

    public virtual void ExitChallengeToGarage() { }

    public virtual void ExitChallenge(bool mustSendQuitAnalitics)
    {
        // Clearing these keeps ChallengeEntryPointController.OnEnable from starting the challenge
        // again the next time it is enabled.
        Singleton<ManagerScenes>.instance.goToChallenge = false;
        Singleton<ManagerScenes>.instance.challengeInfo = null;

        Scene2GameLogic.instance.AddAditiveOnChalengeExit();

        MobileInput inputController = FindObjectOfType<MobileInput>();
        if (inputController) inputController.ResetInput();

        UnLockCar();

        // Unlike RetryChallenge, the challenge scene is unloaded without an empty-name check, so
        // info must already have been set by InitializeChallenge.
        Singleton<ManagerScenes>.instance.UnloadSceneAditive(info.challengeScene);

        if (!string.IsNullOrEmpty(circuitAdditiveSceneName))
        {
            Singleton<ManagerScenes>.instance.UnloadSceneAditive(circuitAdditiveSceneName);
        }
        if (!string.IsNullOrEmpty(playablePropsAdditiveSceneName))
        {
            Singleton<ManagerScenes>.instance.UnloadSceneAditive(playablePropsAdditiveSceneName);
        }

        Scene2GameLogic.instance.EndPause();

        Singleton<ManagerPlayerPrefs>.instance.isInChallengeMode = false;

        Singleton<ManagerCarLoader>.instance.selectedCarStatus.ResetRespawnPoints();
        // Sets the ebrake back to 0; a subclass may have applied it while the car waited at the
        // start point.
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference.SetEbrake(0.0f);
    }

    public virtual void PrepareCarForChallenge()
    {
        UnLockCar();
    }

    public void CountDownInProgress()
    {
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.PrepareToStartChallengeCountDown();
    }

    /// <summary>
    /// Moves the car to startPoint, then clears respawn points, velocities and inputs and unlocks
    /// the rigidbody. Driving input, which was disabled in InitializeChallenge, stays off until
    /// UnLockCar.
    /// </summary>
    public virtual void RepositionAndLockCar()
    {
        Transform carTransform = Singleton<ManagerCarLoader>.instance.selectedCarTransform;
        carTransform.position = startPoint.position;
        carTransform.rotation = startPoint.rotation;

        Singleton<ManagerCarLoader>.instance.selectedCarStatus.ResetRespawnPoints();
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.carRigidbody.velocity = Vector3.zero;
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.carRigidbody.angularVelocity = Vector3.zero;
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.ResetInputs();
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.UnlockRigidbody();
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.ResetCameraPosition();
    }

    public void LockCar()
    {
    }


    /// <summary>
    /// Re-enables MobileInputGet both on the selected car and on the first one found in the scene,
    /// then unlocks the rigidbody and runs the car's challenge-start preparation.
    /// </summary>
    public void UnLockCar()
    {
        Singleton<ManagerCarLoader>.instance.selectedCarTransform.GetComponent<MobileInputGet>().enabled = true;
        MobileInputGet input = FindObjectOfType<MobileInputGet>();
        input.enabled = true;

        Singleton<ManagerCarLoader>.instance.selectedCarStatus.UnlockRigidbody();
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.PrepareToStartChallenge();
    }

    /// <summary>
    /// Stops the car's rigidbody and clears the back button whatever the outcome; only a success
    /// raises OnChallengeCompleted.
    /// </summary>
    public void OnCompleteChallenge(bool success)
    {
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.StopRigidbody();
        Singleton<BackButton>.instance.Clear();

        if (success && OnChallengeCompleted != null)
            OnChallengeCompleted();
    }


    #endregion
}
