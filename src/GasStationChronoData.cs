/// <summary>
/// Countdown to the next gas station and the count available, saved as JSON by its controller.
/// </summary>
public class GasStationChronoData {

	[UnityEngine.HideInInspector]
	public double timeToNext;
	[UnityEngine.HideInInspector]
	public int gasStationAvailable;

}
