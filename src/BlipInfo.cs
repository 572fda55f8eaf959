using UnityEngine;

public abstract class BlipInfo : MonoBehaviour
{
	[Header("GUI References")]
	public GUIPnMapController guiPnMapController;

	/* The sprite to use if the image its not selected.
	 * The clikcable image its used to select and get the compensation
	 * get the information (select, show the path, and the related gui,
	 */
	public string spriteName;

	/* al of the elements that conforms the blip own this variable
	 * The blip not know about this, is one varaible ment to get the
	 * information.
	*/
	public MainScene mainScene;

	/// <summary>
	/// The previous selection is stored before the new one is set, so the controller can still
	/// reach the blip that was selected before.
	/// </summary>
	public virtual void Click()
	{
		//--seteo del blip que habia anteriormente...
		guiPnMapController.previousSelectedBlip = guiPnMapController.selectedBlip;
		guiPnMapController.selectedBlip = this;
		guiPnMapController.selectedMainScene = mainScene;
		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.neutralClic);
	}

    public abstract POIInfo GetPOIInfo();
}
