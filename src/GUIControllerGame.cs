using UnityEngine;

/// <summary>
/// UI controller on the 2Game UIRoot: pauses and resumes the game with the pause panel and the
/// back button, unless a challenge has put its own pause and close functions in their place, and
/// switches the HUD between free mode and challenges.
/// </summary>
public class GUIControllerGame : MonoBehaviour
{
    public GUIWdHUD guiWdHUD;
    public GUIPnPause guiPnPause;
    public GUIControllerPersistentElements persistenElements;

    private BackButton.BackButtonAction pauseFunction;
    private BackButton.BackButtonAction backPauseFunction;

    void Start()
    {
        Singleton<BackButton>.instance.AddAction(OnPause);
    }

    void OnDestroy()
    {
        if (Singleton<BackButton>.instance)
        {
            Singleton<BackButton>.instance.RemoveAction(OnPause);
            Singleton<BackButton>.instance.RemoveAction(OnClosePause);
        }
    }

    public void SetPauseFunction(BackButton.BackButtonAction function)
    {
        pauseFunction = function;
    }

    public void SetBackPauseFunction(BackButton.BackButtonAction function)
    {
        backPauseFunction = function;
    }

    /// <summary>
    /// Pause button and back key while driving.
    /// </summary>
    public void OnPause()
    {
        if (pauseFunction != null)
        {
            pauseFunction();
            return;
        }
        Singleton<BackButton>.instance.RemoveAction(OnPause);
        Scene2GameLogic.instance.Pause();
        NGUITools.SetActive(guiWdHUD.gameObject, false);
        NGUITools.SetActive(persistenElements.gameObject, true);
        NGUITools.SetActive(guiPnPause.gameObject, true);
        Singleton<BackButton>.instance.AddAction(OnClosePause);
    }

    public void OnClosePause()
    {
        if (backPauseFunction != null)
        {
            backPauseFunction();
            return;
        }
        Singleton<BackButton>.instance.RemoveAction(OnClosePause);
        NGUITools.SetActive(guiPnPause.gameObject, false);
        NGUITools.SetActive(persistenElements.gameObject, false);
        OnClosePauseThirdStepFinished();
    }

    /// <summary>
    /// Last step of closing: the HUD is back, the game runs and the back key pauses again.
    /// </summary>
    public void OnClosePauseThirdStepFinished()
    {
        NGUITools.SetActive(guiWdHUD.gameObject, true);
        Scene2GameLogic.instance.EndPause();
        Singleton<BackButton>.instance.RemoveAction(OnPause);
        Singleton<BackButton>.instance.AddAction(OnPause);
    }

    /// <summary>
    /// Leaving a challenge gives the pause back to this controller.
    /// </summary>
    public void UpdateGUIChallenge(bool onChallenge)
    {
        guiWdHUD.UpdateHUDChallenge(onChallenge);
        if (!onChallenge)
        {
            pauseFunction = null;
            backPauseFunction = null;
            Singleton<BackButton>.instance.RemoveAction(OnPause);
            Singleton<BackButton>.instance.AddAction(OnPause);
        }
    }
}
