/*
 * Continue deactivates the GameObject this component is attached to.
 */
using UnityEngine;

public class GUIWdBulleyeTutorial : MonoBehaviour {

    public void Continue() {
        gameObject.SetActive(false);
    }
}
