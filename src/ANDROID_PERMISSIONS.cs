// Android runtime permissions the game asks for.
public enum ANDROID_PERMISSIONS
{
	WRITE_EXTERNAL_STORAGE
}
