// Interface sounds that GUIAudioController plays; None means no sound.
public enum GUIAudioClip
{
	None,
	neutralClic,
	positiveClic,
	negativeClic,
	disabledClic,
	driveClic,
	buyAlter,
	cardPick,
	gachaReward,
	notification,
	challengeCountDown,
	challengeWin,
	challengeLose
}
