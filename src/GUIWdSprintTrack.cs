/*
 * One row in a sector time list, showing a sector name and a formatted time.
 */
using UnityEngine;

public class GUIWdSprintTrack : MonoBehaviour {


	public UILabel sectorName;
	public UILabel sectorTime;
	public UISprite spSector;
	public UISprite spTime;

	public bool isFinalScore = false;

	public void UpdateSpeedLabel(string sector, float time)
	{
		// For the final score screen, the name is prefixed with the localized "events_checkpoint"
		// text and two spaces.
		if (isFinalScore) {
			sectorName.text = Localization.Get ("events_checkpoint") + "  " + sector;
		} else {
			sectorName.text = sector;			
		}
		// A zero or negative time shows a dash placeholder instead of a formatted time.
		if(time <= 0)
			sectorTime.text = "-:--:---";
		else
			sectorTime.text = Converter.SecondsToRaceTime(time, true);
	}
	
}
