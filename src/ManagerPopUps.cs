/*
 * Opens popup prefabs as children of the current NGUI root; the car-deny popup is then filled with
 * the given car id through its GUIWdCarDeny component.
 */
using UnityEngine;

public class ManagerPopUps : Singleton<ManagerPopUps> {

	[SerializeField] public GameObject pnTicketTimer;
	[SerializeField] public GameObject pnCarDeny;
	
	// - launch ticket timer
	public void LaunchTicketTimer () {
		NGUITools.AddChild(UIRootController.currentUIRoot, this.pnTicketTimer);
	}

	// - launch car deny item
	public void LaunchCarDeny (int carId) {
		GameObject go = NGUITools.AddChild(UIRootController.currentUIRoot, this.pnCarDeny);
		GUIWdCarDeny gui = go.GetComponent<GUIWdCarDeny>();
		gui.UpdateInfo(carId);
	}

}
