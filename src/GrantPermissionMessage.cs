/// <summary>
/// Holds a permission name and its status as two plain strings.
/// </summary>
public class GrantPermissionMessage  {
	public string permission;
	public string status;
}
