/*
 * Shows the thimblerig panel under the current UI root, creating it once and reactivating that
 * instance on later launches, and destroys it on close.
 */
using UnityEngine;

[System.Serializable]
public class SpeedingClass
{
	public float speedLimit;
	public SpeedingClass (float speedLimit)
	{
		this.speedLimit = speedLimit;
	}
}

public class ManagerThimblerig : Singleton<ManagerThimblerig> 
{

	[Header("PANEL RULETA A INSTANCIAR")]
	public GameObject pnThimblerig;

	private GameObject pnThimblerigDummy;

	public void LaunchThimblerig ()
	{
		if (pnThimblerigDummy == null) {
			pnThimblerigDummy = NGUITools.AddChild (UIRootController.currentUIRoot, pnThimblerig);
		}
		else {
			pnThimblerigDummy.gameObject.SetActive (true);
		}
		
	}
	
	
	public void CloseThimblerig ()
	{
		if (pnThimblerigDummy != null) {
			// Once destroyed, the field compares equal to null in Unity, so the next launch builds
			// a fresh copy.
			Destroy (pnThimblerigDummy.gameObject);
		}
	}
}
