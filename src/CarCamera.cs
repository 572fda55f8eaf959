// Car camera mode, stored by name in the player settings.
public enum CarCamera
{
	BACK_CAMERA,
	INNER_CAMERA,
	CHRONOS_CAMERA,
	NO_CHRONOS_CAMERA
}
