/*
 * Drives the loading screen's lifetime: on enable it hides the ad banner and raises OnLoadingScene
 * with mustLaunchAutoSave. While it lives it holds a back-button action that does nothing but add
 * itself again. When ManagerScenes reports that loading has finished, it removes that action,
 * destroys its own object and unloads the LoadingScene scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public delegate void LoadingSceneCallBack( bool launchAutoSave );

public class LoadingScene : MonoBehaviour
{
    #region Vars
    public static LoadingSceneCallBack OnLoadingScene;
    public bool mustLaunchAutoSave = true;
    #endregion

    #region NotMonobehaviourCallback
    private void OnEnable()
    {
        ManagerScenes.OnFinishedLoading += OnFinishedLoading;
        if ( Singleton<ManagerAds>.instance )
            Singleton<ManagerAds>.instance.HideAdBanner();
        if ( OnLoadingScene != null )
        {
            OnLoadingScene( mustLaunchAutoSave );
        }
    }

    private void OnDisable()
    {
        ManagerScenes.OnFinishedLoading -= OnFinishedLoading;

        if ( Scene2GameLogic.instance && Scene2GameLogic.instance.isFakeLoading )
        {
            NGUITools.SetActive( Scene2GameLogic.instance.pnLoadingExitChallenge.gameObject, false );
            Scene2GameLogic.instance.isFakeLoading = false;
        }
    }
    #endregion

    #region MonobehaviourCallback
    void Start()
    {
        if ( Singleton<BackButton>.instance )
            Singleton<BackButton>.instance.AddAction( EmptyBackButton );
    }
    
    /// <summary>
    /// Runs on ManagerScenes.OnFinishedLoading. The back action is removed before the object is
    /// destroyed, so BackButton keeps no handler belonging to a destroyed component.
    /// </summary>
    private void OnFinishedLoading()
    {
        Singleton<BackButton>.instance.RemoveAction( EmptyBackButton );
        Destroy( gameObject );
        SceneManager.UnloadScene( "LoadingScene" );
    }
    #endregion

    #region CustomMethods
    private void EmptyBackButton()
    {
        Singleton<BackButton>.instance.AddAction( EmptyBackButton );
    }

    #endregion
}
