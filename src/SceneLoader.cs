/*
 * Loads the game's main scenes and additive overlay scenes as coroutines, optionally putting up a
 * loading scene first. A main-scene load waits one unscaled second, starts an async load, polls
 * its progress, and raises OnMainSceneLoaded once progress reaches 0.9 or the operation is done.
 * The stored main operation doubles as a busy flag that blocks a second main-scene load. An
 * additive load starts every requested scene at once and polls them. It then asks ManagerScenes to
 * announce the end of loading, and this component hears that announcement through
 * OnFinishedLoading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public delegate void SceneLoadedCallback(MainScene sceneLoaded);
    public static event SceneLoadedCallback OnMainSceneLoaded;

    const string SCENE_NAME_0_RESET = "00Reset";
    const string SCENE_NAME_0_PRESTART = "0PreStart";
    const string SCENE_NAME_1_START = "0Start";
    const string SCENE_NAME_2_MAIN_MENU = "1MainMenu";
    const string SCENE_NAME_3_GAME = "2Game";
    const string SCENE_NAME_5_CAR_STORE = "3CarStore";
    const string SCENE_NAME_6_WORKSHOP = "4Workshop";
    const string SCENE_NAME_7_CREDIT_STORE = "5CreditStore";
    const string SCENE_MAP = "MapAditive";
    const string SCENE_NAME_LOADING = "LoadingScene";
    const string SCENE_NAME_LOADING_0_START = "LoadingScene0Start";
    const string SCENE_NAME_LOADING_RESET = "LoadingSceneReset";

    public MainScene currentMainScene { get; set; }
    public AdvScene currentAditiveScene { get; set; }
    private float progresoAcumuladoDEBUG = 0;
    private AsyncOperation asyncOperation;
    public float asyncProgress = 0;

    private void OnEnable()
    {
        ManagerScenes.OnFinishedLoading += OnFinishedLoading;
    }
    private void OnDisable()
    {
        ManagerScenes.OnFinishedLoading -= OnFinishedLoading;
    }

    /// <summary>
    /// Calls made while a main-scene load is still running are ignored. This overload always shows
    /// the loading scene first.
    /// </summary>
    public void LoadMainScene(MainScene mainScene)
    {
        if (!IsLoadingMainScene())
        {
            currentMainScene = mainScene;
            StartCoroutine(IELoadMainScene(mainScene, true));
        }
    }
    public void LoadMainScene(MainScene mainScene, bool requireAditive)
    {
        if (!IsLoadingMainScene())
        {
            currentMainScene = mainScene;
            StartCoroutine(IELoadMainScene(mainScene, requireAditive));
        }
    }

    /// <summary>
    /// START and RESET have their own loading scenes, and every other main scene uses the generic
    /// one.
    /// </summary>
    string GetLoadingSceneName(MainScene mainScene)
    {
        string loadingSceneName = SCENE_NAME_LOADING;

        switch (mainScene)
        {
            case MainScene.START:
                loadingSceneName = SCENE_NAME_LOADING_0_START;
                break;
            case MainScene.RESET:
                loadingSceneName = SCENE_NAME_LOADING_RESET;
                break;
            default:
                break;
        }

        return loadingSceneName;
    }

    IEnumerator IELoadMainScene(MainScene mainScene, bool requireAditive)
    {
        if (requireAditive)
        {
            SceneManager.LoadScene(GetLoadingSceneName(mainScene), LoadSceneMode.Additive);
        }
        yield return StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(1));
        // START loads additively, so the scenes already open stay. Every other main scene loads in
        // Single mode, which replaces all open scenes, including the loading scene.
        asyncOperation = SceneManager.LoadSceneAsync(MainSceneToName(mainScene), mainScene != MainScene.START? LoadSceneMode.Single : LoadSceneMode.Additive);
        yield return StartCoroutine(CheckLoadSceneProgress(mainScene));
    }

    IEnumerator CheckLoadSceneProgress(MainScene mainScene)
    {
        while (IsLoadingMainScene())
        {
            // Progress is capped at 0.9, the value Unity reports once loading is finished but the
            // scene is not yet activated. Reaching it ends the poll. The loop also stops once the
            // operation is done.
            asyncProgress = Mathf.Clamp(asyncOperation.progress, 0f, 0.9f);

            if (asyncProgress >= 0.9f)
                break;

            progresoAcumuladoDEBUG += asyncProgress;
            yield return null;
        }
        progresoAcumuladoDEBUG += asyncProgress;
        // asyncProgress is reset to 0 before the event fires, so listeners see 0 rather than the
        // final value.
        asyncProgress = 0;
        
        if (OnMainSceneLoaded != null)
        OnMainSceneLoaded(mainScene);
    }

    bool IsLoadingMainScene()
    {
        bool isLoadingScene = false;
        // A null operation means no main-scene load has started yet, which counts as not loading.
        isLoadingScene = asyncOperation != null && !asyncOperation.isDone;
        return isLoadingScene;
    }

    public void LoadAdditiveScene(AditiveScene scene, bool requireAditive)
    {
        LoadAdditiveScene(new AditiveScene[] { scene }, requireAditive);
    }
    public void LoadAdditiveScene(AditiveScene[] scenes, bool requireAditive)
    {
        StartCoroutine(IELoadAditiveScene(scenes, requireAditive));
    }

    /// <summary>
    /// Each AditiveScene stores its own async operation. currentAditiveScene ends up holding the
    /// last scene's type in the array.
    /// </summary>
    IEnumerator IELoadAditiveScene(AditiveScene[] scenes, bool requireAditive)
    {
        if (requireAditive)
        {
            SceneManager.LoadScene(SCENE_NAME_LOADING, LoadSceneMode.Additive);
        }
        yield return StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(0.3f));
        foreach (var scene in scenes)
        {
            currentAditiveScene = scene.sceneType;
            scene.asyncOperation = SceneManager.LoadSceneAsync(scene.name, LoadSceneMode.Additive);
        }

        yield return StartCoroutine(CheckLoadSceneAdditiveProgress(scenes));
        Singleton<ManagerScenes>.instance.LaunchOnFinishedLoading();
    }

    public void UnloadAdditiveScene(AditiveScene aditiveScene)
    {
        // Clears the current overlay type, then removes the scene by name with the synchronous
        // UnloadScene call.
        currentAditiveScene = AdvScene.NONE;
        SceneManager.UnloadScene(aditiveScene.name);
    }

    IEnumerator CheckLoadSceneAdditiveProgress(AditiveScene[] scenes)
    {
        while (IsLoadingAditiveScene(scenes))
        {
            foreach (var scene in scenes)
            {
                if (scene.asyncProgress >= 2f)
                    break;

                scene.asyncProgress = scene.asyncOperation.progress;
            }
            yield return null;
        }
        // Copies each scene's final progress after polling stops, so every entry reflects its
        // operation's last reported value.
        foreach (AditiveScene scene in scenes)
        {
            scene.asyncProgress = scene.asyncOperation.progress;
        }
    }

    bool IsLoadingAditiveScene(AditiveScene[] scenes)
    {
        // Returns true only while every scene has an operation that is not done. The first scene
        // whose operation is done or null returns false. An empty array returns false.
        bool isLoadingScene = false;
        foreach (AditiveScene scene in scenes)
        {
            isLoadingScene = scene.asyncOperation != null && !scene.asyncOperation.isDone;
            if (!isLoadingScene)
                return false;
        }
        return isLoadingScene;
    }

    void OnFinishedLoading()
    {
        Logger.Log("HE TERMINADO DE CARGAR!!!!", Color.blue);
    }
    /// <summary>
    /// Maps a main scene to its scene name. Any value without a case returns the text "Unknown
    /// scene" rather than an empty string.
    /// </summary>
    public static string MainSceneToName(MainScene mainScene)
    {
        string nameScene = string.Empty;
        switch (mainScene)
        {
            case MainScene.RESET:
                nameScene = SCENE_NAME_0_RESET;
                break;
            case MainScene.PRE_START:
                nameScene = SCENE_NAME_0_PRESTART;
                break;
            case MainScene.START:
                nameScene = SCENE_NAME_1_START;
                break;
            case MainScene.MAIN_MENU:
                nameScene = SCENE_NAME_2_MAIN_MENU;
                break;
            case MainScene.GAME:
                nameScene = SCENE_NAME_3_GAME;
                break;
            case MainScene.CAR_STORE:
                nameScene = SCENE_NAME_5_CAR_STORE;
                break;
            case MainScene.WORKSHOP:
                nameScene = SCENE_NAME_6_WORKSHOP;
                break;
            default:
                nameScene = "Unknown scene";
                break;
        }
        return nameScene;
    }
    /// <summary>
    /// Only MAP has a scene name here; every other value returns "Unknown scene".
    /// </summary>
    public static string AditiveSceneToName(AdvScene advScene)
    {
        string nameScene = string.Empty;
        switch (advScene)
        {
            case AdvScene.MAP:
                nameScene = SCENE_MAP;
                break;
            default:
                nameScene = "Unknown scene";
                break;
        }
        return nameScene;
    }
}
