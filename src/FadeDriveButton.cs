/*
 * Switches the drive button between a faded, non-clickable look while enabled and its normal look
 * and clickable state when disabled.
 */
using UnityEngine;

public class FadeDriveButton : MonoBehaviour
{
	public BoxCollider2D collider;
	public UISprite spDegraded;
	public UILabel lbDrive;
	public UILabel icCircle;
	public UILabel icWheel;
	public UISprite spShadow;

	void OnEnable ()
	{
		spShadow.color = lbDrive.color = icWheel.color = icCircle.color = Singleton<GUIUtils>.instance.Blanco;
		spDegraded.color = Singleton<GUIUtils>.instance.Negro;

		// Hides the shadow and half-fades the icons and the gradient sprite. Turning off the
		// collider below blocks clicks.
		spShadow.alpha = 0;
		icWheel.alpha = icCircle.alpha = spDegraded.alpha = 0.5f;

		collider.enabled = false;
	}

	void OnDisable ()
	{
		lbDrive.color = Singleton<GUIUtils>.instance.Negro;
		spShadow.color = icWheel.color = icCircle.color = spDegraded.color = Singleton<GUIUtils>.instance.VerdeAguaClaro;

		// Restores full opacity on every element that OnEnable faded.
		spShadow.alpha = icWheel.alpha = icCircle.alpha = spDegraded.alpha = 1;

		collider.enabled = true;
	}
	

}
