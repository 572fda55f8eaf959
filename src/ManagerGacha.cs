/*
 * Keeps the gacha timer: a ChronometerItemsController saved under a player prefs key built from
 * the bundle identifier, rebuilt on Start and on each AutoLoad signal. AddTime advances the timer
 * and raises OnGachaAvaliable when the controller's AddTime returns true, and TakeItem restarts
 * it. The gacha panel and the available panel are each instantiated once under the camera of the
 * first UIRoot and only reactivated afterwards. After each scene load, the available panel appears
 * only in the main menu, workshop or car store, and only while the item is available and
 * mustShowPanelGachaAvailable is set.
 */
using UnityEngine;

public class ManagerGacha : Singleton<ManagerGacha>, ITimeable {	
	
	public int minutesFirstTime; //El tiempo que estará disponible para cuando la primera partida entre en este sistema, luego cada vez que se inicie la aplicación dependendo de ese tiempo estará disponible el item.
	
	[SerializeField]
	public ChronometerItemsController chronoController;
	
	[Header("PREFABS PANELES INFORMATIVOS")]
	public GameObject pnGachaAvailable;
	private GameObject pnGachaAvailableDummy;

    
    [Header("PANEL GACHA A INSTANCIAR")]
	public GameObject pnGacha;
	private GameObject pnGachaDummy;
				
	public static bool mustShowPanelGachaAvailable;
	
	string KEY_PLAYER_PREFS { get { return Application.bundleIdentifier + "_ManagerGacha"; } }
				
	public delegate void GachaAvaliableCallBack();
    public static event GachaAvaliableCallBack OnGachaAvaliable;
		
	public bool isItemAvailable {
		get { return chronoController.data.isAvailable; }
	}
	
	private GameObject currentUIRoot { 
		get {
			return UIRoot.list[0].GetComponentInChildren<UICamera>().gameObject;
		}	
	}
	
	#region method	
	private void OnEnable() {
		// Set on every enable, and nothing in this class clears it, so the available panel can
		// show after every qualifying scene load.
		mustShowPanelGachaAvailable = true;
		
		AutoLoad.OnAutoLoadSignal += Load;
		ManagerPlayerPrefs.OnStopSave += OnStopSave;
		ManagerScenes.OnFinishedLoading += OnFinishedLoading;
	}
	
	private void OnDisable() {
		AutoLoad.OnAutoLoadSignal -= Load;
		ManagerPlayerPrefs.OnStopSave -= OnStopSave;
		ManagerScenes.OnFinishedLoading -= OnFinishedLoading;
	}
	
	private void Start() {		
		Load();
	}	
	
	private void OnStopSave(bool mustStopToSave) {
		chronoController.StopSave(mustStopToSave);
	}
	
	private void Load() {		
		// Each call replaces the controller. The first-time delay is converted to seconds; for
		// example, 30 minutes becomes 1800.
		chronoController = new ChronometerItemsController(KEY_PLAYER_PREFS, Singleton<EconomyManager>.instance.gachaDAO.GetTimeBetweenItems(), minutesFirstTime * 60);
		chronoController.Load(false);
	}
	
	public void LaunchGacha() {
		if(pnGachaDummy == null){
			pnGachaDummy = NGUITools.AddChild(currentUIRoot, pnGacha);
		} else {
			pnGachaDummy.gameObject.SetActive(true);
		}
	}
	
	public void CloseGacha() {
		if(pnGachaDummy != null) {
			NGUITools.SetActive(pnGachaDummy.gameObject, false);
		}
	}
	
	public void AddTime(double timeAmount) {
		if(chronoController.AddTime(timeAmount)) {
			if(OnGachaAvaliable != null) {
				OnGachaAvaliable();
			}
		}
		
		// The local notification's remaining time is updated on every call, whether or not the
		// item became available.
		Singleton<LocalNotificationsManager>.instance.notificacionGacha.timeLeft = chronoController.data.timeLeft;
	}
	
	public void TakeItem() {		
		chronoController.Reload();
	}
	
	private void OnFinishedLoading() {
		MainScene mainScene = Singleton<ManagerScenes>.instance.GetCurrentMainScene();
		bool isCorrectMainScene = false;
		
		switch(mainScene) {
			case MainScene.MAIN_MENU: isCorrectMainScene = true; break;
			case MainScene.WORKSHOP: isCorrectMainScene = true; break;			
			case MainScene.CAR_STORE: isCorrectMainScene = true; break;	
		}
		
		if(mustShowPanelGachaAvailable) {
			if(isCorrectMainScene) {
				if(isItemAvailable) {					
					ShowPanelGachaAvailable();
				}
			}
		}
	}
	
	private void ShowPanelGachaAvailable() {
		if(pnGachaAvailable == null) { return; }		
				
		if(pnGachaAvailableDummy == null){
			pnGachaAvailableDummy = NGUITools.AddChild(currentUIRoot, pnGachaAvailable);			
		} else {
			pnGachaAvailableDummy.gameObject.SetActive(true);
		}		
	}
	#endregion
}
