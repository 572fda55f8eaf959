/*
 * Fills a radar checkpoint row: the checkpoint name, given as an int or a string, goes into the
 * localized checkpoint template, and the speed is shown through Converter.MSToCurrentUnits in the
 * player's units.
 */
using UnityEngine;


public class GUIWdRadarPartialScores : MonoBehaviour {

	public UILabel radarPointLabel;
	public UILabel speedLabel;
	public bool isFinalScore = false;
	
	public void UpdateSpeedLabel(int name, float speed){

        if (isFinalScore)
        {
            radarPointLabel.text = string.Format(Localization.Get("events_speed_camera_checkpoint"), name);
        }
        else
        {
            radarPointLabel.text = string.Format(Localization.Get("events_speed_camera_checkpoint"), name);
        }
		speedLabel.text = Converter.MSToCurrentUnits(speed, true);
	}

    public void UpdateSpeedLabel(string name, float speed)
    {
        radarPointLabel.text = string.Format(Localization.Get("events_speed_camera_checkpoint"), name);
        speedLabel.text = Converter.MSToCurrentUnits(speed, true);
    }
	
	
}
