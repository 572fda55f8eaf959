using UnityEngine;

/// <summary>
/// Esta clase se llama solo el la escena "0Start". Carga la escena del menu principal.
/// </summary>
public class StartMainScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // False skips the extra loading scene, since this runs in a scene already reached through
        // one.
        Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.MAIN_MENU, false);
	}
	
}
