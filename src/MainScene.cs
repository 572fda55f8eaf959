// Main scenes that SceneLoader loads in Single mode; NONE (the default) means no scene change.
public enum MainScene
{
	NONE,
	RESET,
	PRE_START,
	START,
	MAIN_MENU,
	GAME,
	CAR_STORE,
	WORKSHOP
}
