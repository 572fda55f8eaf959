/*
 * Keeps a bulleye timer whose state is stored in player prefs. A ChronometerItemsController is
 * rebuilt from saved state at Start and on every AutoLoad signal, and stop-save signals from
 * ManagerPlayerPrefs are passed on to it. Each AddTime call advances the timer; when that call
 * returns true, ManagerBulleye reloads the bulleyes.
 */
using UnityEngine;

public class BulleyeChronometer : MonoBehaviour, ITimeable {

    private string KEY_PLAYER_PREFS {
        get { return Application.bundleIdentifier + "_BulleyeChronometer"; }
    }
    [SerializeField]
    ChronometerItemsController chronoController;

    // PERSISTENCE

    #region LIFE CYCLE
    void OnEnable() {
        AutoLoad.OnAutoLoadSignal += Load;
        ManagerPlayerPrefs.OnStopSave += OnStopSave;
    }
    void OnDisable() {
        AutoLoad.OnAutoLoadSignal -= Load;
        ManagerPlayerPrefs.OnStopSave -= OnStopSave;
    }
    void Start() {
        Load();
    }
    void OnStopSave(bool mustStopToSave) {
        chronoController.StopSave(mustStopToSave);
    }
    #endregion

    void Load()
    {
        // This replaces any serialized controller. The interval between items comes from the
        // economy's bulleye data.
        chronoController = new ChronometerItemsController(KEY_PLAYER_PREFS, Singleton<EconomyManager>.instance.bulleyesDAO.GetTimeBetweentItems(), 0);
        chronoController.Load(false);
    }
   
    public void AddTime(double timeAmount) {
        if (chronoController.AddTime(timeAmount)) {
            Singleton<ManagerBulleye>.instance.ReloadBulleye();
            chronoController.Reload();
        }else if (chronoController.data.isAvailable) {
            chronoController.Reload();
        }
    }
}
