// Graphics quality setting, stored by name in the player settings.
public enum Quality
{
	HIGH,
	LOW
}
