// Game languages; the names double as Localization language names and flag sprite names.
public enum Languages
{
	ES,
	EN
}
