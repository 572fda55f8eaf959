/*
 * Coordinates the driving scene. Awake hides the game UI and HUD, makes sure ManagerCarLoader has
 * a car spawn point and shows the loading panel. Start then spawns the car, initialises the target
 * map, requests the additive scenes and reveals the UI. Mode switches raise the static FreeMode or
 * ChallengeMode events and set onChallenge, and pausing freezes Unity time while muting car
 * effects. Other code reaches the component through a lazily found instance.
 */
using UnityEngine;

public delegate void FreeMode();

public delegate void ChallengeMode();

public delegate void Pause(bool isOnPause);

public class Scene2GameLogic : MonoBehaviour
{
    #region --- VARIABLES PUBLICAS ---

    //UI
    public UIPanel pnLoadingExitChallenge;
    [HideInInspector]
    public bool isFakeLoading = false;
    public TargetMap targetMap;
    public Transform pnEntryPoints;
    public UIPanel pnHud;
    public UIRoot uiRoot2Game;
    public bool enterAChallenge;
    [HideInInspector]
    public UIPanel pnLevelUp;

    public bool isLevelUp;

    #endregion

    #region --- VARIABLES PRIVADAS ---

    private EntryPointBehaviour lastEntryPointUsed;
    private PhotoEntryPointBehaviour lastEntryPhotoPointUsed;
    public Transform directionalLightWorld;

    public string[] AditiveScenes;
    public string[] AditiveScenesIfNotChallengeMode;

    /// <summary>
    /// Cache filled by the instance property.
    /// </summary>
    private static Scene2GameLogic _instance;

    [HideInInspector]
    public bool mapFromRadar;

    #endregion

    #region --- GENERAL DEBUG  ---

    [Header("Debug SpawnPoint")]
    public bool DEBUGLOGIC;
    public Transform spawnPoint;

    #endregion

    #region --- TRAFFIC REFERENCES ---

    [Header("Traffic References")]
    public GameObject trafficContainer;

    #endregion

    #region --- VEHICLE AXES INPUT ---

    [Header("Vehicle AxesInput")]
    public VehicleAxesInput vehicleAxesInput;

    #endregion

    #region --- PROPIEDADES ---

    public static event FreeMode OnFreeModeEnter;
    public static event ChallengeMode OnChallengeModeEnter;
    public static event Pause OnPause;

    public bool onChallenge { get; set; }

    /// <summary>
    /// Looks the component up on first use and caches it. If none exists it returns null and
    /// searches again on the next call.
    /// </summary>
    public static Scene2GameLogic instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Scene2GameLogic>();
            }

            return _instance;
        }
    }



    #endregion

    # region --- MÉTODOS PRIVADOS ---

    private void Awake()
    {
        NGUITools.SetActive(uiRoot2Game.gameObject, false);  // evita que parpadeen los uis
        NGUITools.SetActive(pnHud.gameObject, false);

        if (DEBUGLOGIC)
        {
            Debug.LogError("DEBUG LOGIC ACTIVADO: spawnpoint del coche segun spawnpoint debug , accesibles todos los coleccionables, instanciadas todas los kits de upgrade");
        }

        // Creates a point from spawnPoint only when none is stored, so an existing point is kept.
        if (Singleton<ManagerCarLoader>.instance.lastPointInteractionable == null)
        {
            Singleton<ManagerCarLoader>.instance.lastPointInteractionable = new PointInteractionable(spawnPoint);
        }

        // Debug mode then moves whichever point is stored to the debug spawnPoint.
        if (DEBUGLOGIC)
        {
            Debug.LogError("COCHE COLOCADO EN POSICION DEBUG");
            Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position = spawnPoint.transform.position;
        }

        NGUITools.SetActive(pnLoadingExitChallenge.gameObject, true);

        isFakeLoading = true;
    }

    // Use this for initialization
    private void Start()
    {
        // Start runs after Awake, so the stored spawn point already exists when the car is
        // instantiated.
        Singleton<ManagerCarLoader>.instance.InstantiateCar();

        targetMap.Init();

        AddAditiveScenes();

        // The UI is revealed only after the car, the map and the additive scene requests are done.
        NGUITools.SetActive(uiRoot2Game.gameObject, true);      // Activa la UI del juego
        NGUITools.SetActive(pnHud.gameObject, true);
    }

    private void OnEnable()
    {
        // Pairs with the removal in OnDisable, so the static event holds no handler for a disabled
        // or destroyed object.
        TrafficComunicationEvents.OnTrafficContainerCreated += OnTrafficContainerCreated;
    }

    private void OnDisable()
    {
        TrafficComunicationEvents.OnTrafficContainerCreated -= OnTrafficContainerCreated;
    }

    public void OnTrafficContainerCreated(GameObject trafficCarParent)
    {
        trafficContainer = trafficCarParent;
    }


    /// <summary>
    /// Loads every scene in AditiveScenes, then the free-mode-only set when the game is not heading
    /// into a challenge.
    /// </summary>
    public void AddAditiveScenes()
    {
        for (int i = 0, Leg = AditiveScenes.Length; i < Leg; i++)
        {
            Singleton<ManagerScenes>.instance.LoadAditiveScene(new AditiveScene(AditiveScenes[i], AdvScene.NONE), false);
        }

        AddAditiveOnChalengeExit();
    }

    public void AddAditiveOnChalengeExit()
    {
        // The free-mode-only scenes are skipped when ManagerScenes.goToChallenge is set.
        // RemoveditiveOnChalengeEnter unloads the same list.
        if (!Singleton<ManagerScenes>.instance.goToChallenge)
        {
            for (int i = 0, Leg = AditiveScenesIfNotChallengeMode.Length; i < Leg; i++)
            {
                Singleton<ManagerScenes>.instance.LoadAditiveScene(new AditiveScene(AditiveScenesIfNotChallengeMode[i], AdvScene.NONE), true);
            }
        }
    }

    public void RemoveditiveOnChalengeEnter()
    {
        for (int i = 0, Leg = AditiveScenesIfNotChallengeMode.Length; i < Leg; i++)
        {
            Singleton<ManagerScenes>.instance.UnloadSceneAditive(new AditiveScene(AditiveScenesIfNotChallengeMode[i], AdvScene.NONE));
        }
    }

    #endregion

    # region --- MÉTODOS PUBLICOS ---

    public void FreeModeEnter()
    {
        // Handlers run before onChallenge changes, so they still read the previous mode.
        if (OnFreeModeEnter != null) { OnFreeModeEnter(); }

        onChallenge = false;

    }

    public void ChallengeModeEnter()
    {
        // Same order: handlers see the old onChallenge value.
        if (OnChallengeModeEnter != null) { OnChallengeModeEnter(); }

        onChallenge = true;
    }

    public void SetLastEntryPointUsed(EntryPointBehaviour info)
    {
        lastEntryPointUsed = info;
    }

    public EntryPointBehaviour GetLastEntryPointUsed()
    {
        return lastEntryPointUsed;
    }

    public void SetLastEntryPhotoPointUsed(PhotoEntryPointBehaviour info)
    {
        lastEntryPhotoPointUsed = info;
    }

    public PhotoEntryPointBehaviour GetLastEntryPhotoPointUsed()
    {
        return lastEntryPhotoPointUsed;
    }


    public void Pause()
    {
        // A timeScale of 0 makes Time.deltaTime 0 and stalls scaled WaitForSeconds, so
        // CountDownTimer and the pre-challenge countdown stop advancing.
        Time.timeScale = 0f;

        Singleton<ManagerAudio>.instance.effectsAudioController.muteCarEffects();

        if (OnPause != null) { OnPause(true); }
    }

    public void EndPause()
    {
        // Undoes Pause in reverse order: sound comes back first, then time, then handlers get
        // false.
        Singleton<ManagerAudio>.instance.effectsAudioController.unMuteCarEffects();

        Time.timeScale = 1f;
        if (OnPause != null) { OnPause(false); }
    }

    #endregion
}
