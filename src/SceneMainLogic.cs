/*
 * Scene entry object: Start raises the static scene-start callback if anything has subscribed, and
 * OnEnable controls whether the game UI root is visible.
 */
using UnityEngine;

public class SceneMainLogic: MonoBehaviour {

  public delegate void SceneStartLoadedCallBack();
  public static SceneStartLoadedCallBack OnSceneStartLoaded;
  public static bool started;
  public UIRoot uiRootGame;

  private static SceneMainLogic _instance;
  public static SceneMainLogic instance
  {
    get
    {
      // Finds the scene's SceneMainLogic on first access and caches it.
      if (_instance == null) 
        _instance = FindObjectOfType<SceneMainLogic>();
      return _instance;
    }
  }

  void Start()
  {
    if (OnSceneStartLoaded != null)
      OnSceneStartLoaded();
  }

  private void OnEnable()
  {
    // The first enable while started is false hides the game UI root. Every later enable shows it,
    // because started stays true.
    NGUITools.SetActive(uiRootGame.gameObject, started); 
    started = true;
  }
}
