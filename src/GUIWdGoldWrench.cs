/*
 * Holds references for a gold wrench panel; Continue, also reached through RegeneraWhenPurchase,
 * closes the game pause through guiControllerGame.
 */
using UnityEngine;

public class GUIWdGoldWrench : MonoBehaviour {


	public UILabel lbWrenchCounter;
	public UILabel lbChrono;
    public UILabel lblPrice;

    public UIWidget wdGenerate;

    public UISprite spCarIcon;

    public GUIControllerGame guiControllerGame;

	public void UpdateInfo(CarInfo carInfo){
        
	}

    void Update()
    {
        
    }
    public void RegenarBySC()
    {
    }
    private void RegeneraWhenPurchase()
    {
        Continue();
    }


	public void Continue(){
        guiControllerGame.OnClosePause();
	}
}
