// Speed and distance units setting, stored by name in the player settings.
public enum Units
{
	KMH,
	MPH
}
