// Kind of challenge; the names are persisted in prefs keys (e.g. "Sprint_3") and sent to analytics, so keep their spelling.
public enum ChallengeType
{
	Sprint,
	Radar,
	Search,
	Gymkhana
}
