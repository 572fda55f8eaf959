using UnityEngine;

// Pop-up shown when a permission is refused; its decline button reports the refusal and closes it.
public class GUIGrantPermissionPopUp : MonoBehaviour
{
	public delegate void GrantPermissionDeclineCallBack();
	public static event GrantPermissionDeclineCallBack OnGrantPermissionDecline;

	public void Decline()
	{
		if (OnGrantPermissionDecline != null)
			OnGrantPermissionDecline();
		Destroy(gameObject);
	}
}
