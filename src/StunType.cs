// Kind of stunt reported by DRATAVIOStuntDetect to the current stunt reader.
public enum StunType
{
	Drift,
	Air,
	Speeding,
	Scratch,
	Destroy,
	BarrelRoll,
	Drive,
	Burnout
}
