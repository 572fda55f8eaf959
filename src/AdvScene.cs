// Additive scenes that ManagerScenes stacks over the main scene; NONE is the default.
public enum AdvScene
{
	NONE,
	MAP,
	CHALLENGE
}
