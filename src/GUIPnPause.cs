using UnityEngine;

// In-game pause panel (2Game): its continue button closes the pause through the scene's GUIControllerGame.
public class GUIPnPause : MonoBehaviour
{
    public void Continue()
    {
        FindObjectOfType<GUIControllerGame>().OnClosePause();
    }
}
