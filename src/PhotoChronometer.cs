/*
 * Runs the photo reset timer. Each Load builds a new ChronometerItemsController keyed by the
 * bundle identifier, using the photo interval from EconomyManager. When AddTime reports that the
 * period has passed, all photos are reset through Photos.ReloadPhotos and the timer restarts. Save
 * pauses from ManagerPlayerPrefs are passed on to the controller.
 */
using UnityEngine;

public class PhotoChronometer : MonoBehaviour, ITimeable {
	[SerializeField] private ChronometerItemsController chronoController;

	private string KEY_PLAYER_PREFS { get { return Application.bundleIdentifier +"_PhotoChronometer"; } }

	// - OnEnable -
	void OnEnable () {
		AutoLoad.OnAutoLoadSignal += Load;
		ManagerPlayerPrefs.OnStopSave += OnStopSave;
	}
	
	// - OnDisable -
	void OnDisable () {
		AutoLoad.OnAutoLoadSignal -= Load;
		ManagerPlayerPrefs.OnStopSave -= OnStopSave;
	}
	
	// - Start -
	void Start () {
		Load();
	}
	
	void OnStopSave (bool mustStopToSave) {
		chronoController.StopSave(mustStopToSave);
	}

	// - Load -
	void Load () {
		// - Creamos el controlado y cargamos
		chronoController = new ChronometerItemsController(this.KEY_PLAYER_PREFS, Singleton<EconomyManager>.instance.photoDAO.GetTimeBetweentItems(), 0f);
		chronoController.Load(false);
	}

	// - ITimeable implementation -
	public void AddTime (double timeAmount) {
		if (chronoController.AddTime(timeAmount)) {
			Singleton<ManagerPlayerProgress>.instance.photos.ReloadPhotos();
			chronoController.Reload();
		}
	}
}
