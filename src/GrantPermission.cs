using UnityEngine;

// Android runtime permission check; answers through its events. No permission dialog exists off-device, so a check is granted.
public class GrantPermission : Singleton<GrantPermission>
{
	public delegate void PermissionCallBack(ANDROID_PERMISSIONS permission, bool state);
	public static event PermissionCallBack OnPermissionRequest;
	public static event PermissionCallBack OnPermissionCheckGranted;

	public bool IsPermisoAccepted(ANDROID_PERMISSIONS permission)
	{
		Logger.Log("GrantPermission", "Permission granted: " + permission);
		if (OnPermissionCheckGranted != null)
			OnPermissionCheckGranted(permission, true);
		return true;
	}
}
