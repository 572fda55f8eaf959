/*
 * A pop-up for a car that cannot be used: it shows that car's icon and offers a way to the garage
 * with the car selected.
 */
using UnityEngine;

public class GUIWdCarDeny : MonoBehaviour {

    public UISprite spCarIcon;

    public UIWidget wdButtonGarage;

    private int carId;

    void OnEnable()
    {
        // ClosePopUp is registered on enable and removes itself before destroying the object, so
        // the back button is left without a dangling action.
        Singleton<BackButton>.instance.AddAction(ClosePopUp);
    }


    public void UpdateInfo(int carId)
    {
        this.carId = carId;

        spCarIcon.spriteName = "CarIconAlpha_" + carId;


    }

    public void GoToGarage()
    {
        // Outside the main menu, the scene manager makes the jump. Inside it, the garage is opened
        // in place with the car shown, and only in that branch is the pop-up closed here.
        if(Singleton<ManagerScenes>.instance.GetCurrentMainScene() != MainScene.MAIN_MENU)
        {
            Singleton<ManagerScenes>.instance.GoToGarage(carId);
        }
        else if(GUIControllerMainMenu.instance && GUIWdTopBar.instance)
        {
            GUIControllerMainMenu.instance.garageCarsManager.ShowCarWithID(carId);                                 
            GUIWdTopBar.instance.ShowChallenges();
            GUIControllerMainMenu.instance.GoToGarage();
            ClosePopUp();
		}

    }

    public void ClosePopUp()
    {
        Singleton<BackButton>.instance.RemoveAction(ClosePopUp);
        Destroy(gameObject);
    }
}
