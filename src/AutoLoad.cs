// Signal hub: after a cloud restore rewrites the prefs, every manager re-reads its saved data.
public static class AutoLoad
{
	public delegate void AutoLoadSignal();
	public static event AutoLoadSignal OnAutoLoadSignal;

	public static void LaunchAutoLoad()
	{
		if (OnAutoLoadSignal != null)
			OnAutoLoadSignal();
	}
}
