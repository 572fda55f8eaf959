/*
 * Places one challenge entry marker in the world. On enable it looks up the ChallengeInfo for its
 * cluster. If both that info and a 2D prefab exist, it spawns a UI element under the entry-points
 * panel and positions it over this transform. Camera visibility, the challenge and free mode
 * events, and a challenge availability reload toggle that element and the child objects. Trigger
 * colliders report the player through PlayerEnters and PlayerExits, which fill the shared
 * EntryPointGUILogic panel with this entry's info.
 */
using UnityEngine;

public class EntryPointBehaviour : MonoBehaviour
{
    /// <summary>
    /// Passed to ManagerChallenge.FindChallengeInfoByCluster; OnBecameVisible shows the element
    /// only when this value is above 0.
    /// </summary>
    public int cluster;
    public ChallengeInfo sp_instance;
    public GameObject[] children;
    public GameObject EntryPoint2DElementGameObject;

    private GameObject instanceEntryPointGameObject;
    /// <summary>
    /// Set by Hide during challenge mode, so that becoming visible again does not bring the element
    /// back.
    /// </summary>
    private bool visualsAreHidden = false;
    public EntryPointGUILogic guiLogic { get; set; }
    GameObject scenario;

    #region Callbacks

    void OnBecameVisible() 
    {
        if (sp_instance)
        {
            if (!visualsAreHidden && cluster > 0)
            {
                instanceEntryPointGameObject.SetActive(true);
            }
        }
        else
        {
            // With no challenge info, any existing element stays hidden.
            if (instanceEntryPointGameObject)
            {
                instanceEntryPointGameObject.SetActive(false);
            }
        }
    }

    void OnBecameInvisible() 
    {
        if (instanceEntryPointGameObject != null)
        {
            instanceEntryPointGameObject.SetActive(false);
        }
    }

    public void Hide()
    {
        visualsAreHidden = true;
        EnableEntryPoint(false);
    }

    public void Show()
    {
        visualsAreHidden = false;
        EnableEntryPoint(true);
    }

    private void EnableEntryPoint(bool active)
    {
        // Every child object and the spawned 2D element are switched together.
        foreach (GameObject g in children)
        {
            g.SetActive(active);
        }
        NGUITools.SetActive(instanceEntryPointGameObject, active);
    }

    public void OnEnable()
    {
        // Re-enabling destroys the previous element so that each entry point has at most one. The
        // info is then looked up again and may now differ or be null.
        if (instanceEntryPointGameObject) Destroy(instanceEntryPointGameObject);
        sp_instance = Singleton<ManagerChallenge>.instance.FindChallengeInfoByCluster(cluster);
        if (EntryPoint2DElementGameObject && sp_instance)
        {
            instanceEntryPointGameObject = NGUITools.AddChild(Scene2GameLogic.instance.pnEntryPoints.gameObject, EntryPoint2DElementGameObject);
            // Reset to unit scale after parenting under the panel, then moved to match this
            // transform's world position.
            instanceEntryPointGameObject.transform.localScale = new Vector3(1, 1, 1);
            instanceEntryPointGameObject.GetComponentInChildren<Reposition2DElementOnWorldPosition>().Reposition(this.transform);
        }

        // These subscriptions are paired with the removals in OnDisable, so a disabled entry point
        // ignores mode changes.
        Scene2GameLogic.OnChallengeModeEnter += Hide;
        Scene2GameLogic.OnFreeModeEnter += Show;
        ManagerChallengeChronometer.OnChallengesAvailableReload += OnChallengesAvailableReload;
    }

    public void OnDisable()
    {
        Scene2GameLogic.OnChallengeModeEnter -= Hide;
        Scene2GameLogic.OnFreeModeEnter -= Show;
        ManagerChallengeChronometer.OnChallengesAvailableReload -= OnChallengesAvailableReload;
    }


    public void Start()
    {
        FindChallengeInstance();
    }

    public void Init()
    {
        FindChallengeInstance();
    }

    /// <summary>
    /// Passes the found info to the spawned element's UI; Start runs after OnEnable has created
    /// that element.
    /// </summary>
    private void FindChallengeInstance()
    {
        if (sp_instance && EntryPoint2DElementGameObject)
        {
            instanceEntryPointGameObject.GetComponentInChildren<GUIChallangeEntryPoint2DElement>().SetElementUI(sp_instance);
        }
    }

    void OnChallengesAvailableReload()
    {
        if (instanceEntryPointGameObject)
        {
            instanceEntryPointGameObject.SetActive(true);
        }
    }

    public void PlayerEnters()
    {
        // The shared panel is found once and then cached.
        if (guiLogic == null)
        {
            guiLogic = FindObjectOfType<EntryPointGUILogic>();
        }

        this.guiLogic.currentEntryPoint = this;
        // The value stored under the info's playerPrefsKey in the availability data is passed on
        // as the carId. With debugChallenges on, a challenge missing from that data still opens
        // with -1. EntryPointGUILogic treats -1 as no car requirement because it only acts on ids
        // above 0.
        if (sp_instance != null && Singleton<ManagerChallengeChronometer>.instance.managerData.availablesChallenges.ContainsKey(sp_instance.playerPrefsKey))
        {
            this.guiLogic.InitializeChallengeData(sp_instance, Singleton<ManagerChallengeChronometer>.instance.managerData.availablesChallenges[sp_instance.playerPrefsKey]);
            this.guiLogic.ShowStartChallengePanel();
        }
        //Debug for challenges without availables mode
        else if (sp_instance != null && Singleton<ManagerChallenge>.instance.debugChallenges)
        {
            this.guiLogic.InitializeChallengeData(sp_instance, -1);
            this.guiLogic.ShowStartChallengePanel();
        }
    }

    public void PlayerExits()
    {
        if (guiLogic == null)
        {
            guiLogic = FindObjectOfType<EntryPointGUILogic>();
        }
        this.guiLogic.HideStartChallengePanel();
    }

    public ChallengeInfo GetCurrentChallengInfo()
    {
        return sp_instance;
    }
    #endregion

    void OnDestroy()
    {
        Destroy(instanceEntryPointGameObject);
    }
}
