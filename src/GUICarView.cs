/*
 * Panel script that, while enabled, registers a back-button handler that returns to the main menu
 * and hides this panel, and passes next and previous car presses to the garage controller.
 */
using UnityEngine;

public class GUICarView : MonoBehaviour
{
    void OnEnable()
    {
        Singleton<BackButton>.instance.AddAction(new BackButton.BackButtonAction(BackButtonAction));
    }

    void BackButtonAction()
    {
        GUIControllerMainMenu.instance.GoToMainMenu();
        gameObject.SetActive(false);
    }

    public void NextCar()
    {
        Logger.Log("NextCar");
        GUIControllerGarage.instance.NextCar();
    }

    public void PreviousCar()
    {
        Logger.Log("PreviousCar");
        GUIControllerGarage.instance.PreviousCar();
    }
}
