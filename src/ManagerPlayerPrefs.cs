/*
 * Keeps the game's saved values in PlayerPrefs through ObscuredPrefs and syncs a snapshot of them
 * with a cloud save tied to the signed-in social account. Each public setter records its key in
 * prefsData.keys. GetPreferences turns that key list, plus play time, device id and account id,
 * into a PlayerPrefStore that SaveCloud writes as JSON. Downloaded data arrives through
 * OnCloudReadData, is held in cloudDataPrefs and judged by ReadDataDaily, which either discards it
 * or opens a conflict window; while it is held, cloud saving and loading are both blocked. The
 * user's choice ends in OverriteCloudWithLocal, OverritePlayerPrefs or OverriteDifferentsAccounts,
 * which reset the flags and then reload or restart the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

/// <summary>
/// Signature for OnPlayerPrefsCloudInitialized listeners; it takes no arguments.
/// </summary>
public delegate void PlayerPrefsCloudCallBack();
public class ManagerPlayerPrefs : Singleton<ManagerPlayerPrefs> 
{			
	/// <summary>
	/// Log tag passed to the Logger calls in this class.
	/// </summary>
	private string TAG = "ManagerPlayerPrefs"; 
	// -------------------------------------------------------
	// stop save actions on while game is restarting
	public static ManagerPlayerPrefs.StopSaveCallBack OnStopSave;
	/// <summary>
	/// Raised with true before the overwrite coroutines wipe PlayerPrefs and with false once the
	/// replacement data is written, bracketing the span in which listeners are told saving is
	/// stopped.
	/// </summary>
	public delegate void StopSaveCallBack(bool isStoped);
	// -------------------------------------------------------
	//On finish read first time preferences from cloud
	public static PlayerPrefsCloudCallBack OnPlayerPrefsCloudInitialized;
	// -------------------------------------------------------
	// PlayerPrefs store locally data
	public ManagerPlayerPrefsData prefsData = new ManagerPlayerPrefsData();
	/// <summary>
	/// Cloud snapshot that was downloaded but not yet resolved. Null means nothing is pending.
	/// While it is set, canSaveCloudData and canLoadCloudData are both false, so the cloud is
	/// neither written nor read again until a conflict choice or ClearCloudPrefs clears it.
	/// </summary>
	private PlayerPrefStore cloudDataPrefs;
	/// <summary>
	/// Value of Time.realtimeSinceStartup at the last play-time accumulation; getTimePlayed
	/// measures from here.
	/// </summary>
	private float realTimeYetAdded;

	// WINDOWS for conflict
	public GameObject wdCloudConflict;
	/// <summary>
	/// Like the other window fields here, a prefab that the Show methods below instantiate under
	/// the current UI root.
	/// </summary>
	public GameObject wdOverriteData;
	public GameObject wdLoginCanceled;
	public GameObject wdCloudConflictBetweenAccounts;
	// -------------------------------------------------------
	//global key
	private string GLOBAL_KEY{
		get{
			// PlayerPrefs key under which the whole prefsData object is stored as JSON; it is the
			// app's bundle identifier with a fixed suffix.
			return Application.bundleIdentifier+".ManagerPlayerPrefs";
		}
	}
	public bool useObscurePrefs{
		get{
			// Hard-coded to true, so every public setter and getter takes its ObscuredPrefs
			// branch. The plain PlayerPrefs helpers run only where they are called directly, as in
			// the cloud restore and snapshot code.
			return true;
		}
	}
	public bool canSaveCloudData{
		get{
			// A cloud write needs all of these: a ManagerTime that reports internet, matching
			// local and social accounts, no user-chosen cloud disable, no unresolved download, and
			// a finished first cloud read. The last condition stops a session from overwriting a
			// cloud save it has not compared yet.
			return ( Singleton<ManagerTime>.instance 
				&& Singleton<ManagerTime>.instance.isInternetAvailable 
				&& this.isLocalAndGoogleSameAccount
				&& !this.disableCloudByConflictUser
				&& this.cloudDataPrefs == null 
				&& this.isReadFirstTimeSucessfully
			);
		}
	}
	public bool canLoadCloudData{
		get{
			// Loading also requires canReadData and is refused in challenge mode. ReadDataDaily
			// clears canReadData, so later reads are ignored until a login or ClearCloudPrefs arms
			// it again.
			return ( 
				this.canReadData
				&& this.isLocalAndGoogleSameAccount 
				&& !this.disableCloudByConflictUser
				&& this.cloudDataPrefs == null
				&& !this.isInChallengeMode
			);
		}
	}
	/// <summary>
	/// Arms one cloud read. Start, ClearCloudPrefs and a matching login set it; ReadDataDaily and
	/// the overwrite coroutines clear it.
	/// </summary>
	public bool canReadData{
		get;
		set;
	}
	/// <summary>
	/// Becomes true once the cloud has been read and found empty or not newer, or once a conflict
	/// has been resolved. SaveCloud refuses to write before then.
	/// </summary>
	public bool isReadFirstTimeSucessfully{
		get;
		set;
	}
	private bool isLocalAndGoogleSameAccount{
		get{
			// True only when the social singleton exists, a local id is stored, the social
			// PlayerId is non-empty and the two ids are equal. Example: local "A" with social "A"
			// gives true; local "A" with social "B", or with an empty social id, gives false.
			return Singleton<ManagerSocial>.instance != null && this.isLocalUserLoged && Singleton<ManagerSocial>.instance.PlayerId() != string.Empty &&  this.prefsData.idGooglePlay == Singleton<ManagerSocial>.instance.PlayerId();
		}
	}
	private bool isLocalUserLoged{
		get{
			// Any non-empty stored idGooglePlay counts as a login that was already bound to this
			// install.
			return this.prefsData.idGooglePlay != string.Empty  &&  this.prefsData.idGooglePlay.Length > 0;
		}
	}
	/// <summary>
	/// Set from outside. While true it blocks cloud loading; CheckConflict clears it whenever the
	/// current main scene is not GAME.
	/// </summary>
	public bool isInChallengeMode{
		get;
		set;
	}
	/// <summary>
	/// Once set, it suppresses the account-mismatch window and blocks both cloud directions.
	/// OverriteCloudWithLocal and OverriteDifferentsAccounts clear it.
	/// </summary>
	public bool disableCloudByConflictUser{
		get;
		set;
	}
	private GameObject currentUIRoot{
		get{ 
			// Windows are parented to the GameObject of the UICamera under the first registered
			// UIRoot. With no UIRoot this is null, and ReadDataDaily then leaves the window for
			// CheckConflict to open on a later UI root enable.
			return UIRoot.list.Count > 0 ? UIRoot.list[0].GetComponentInChildren<UICamera>().gameObject : null; 
		}
	}
	// SHOW CONFLICT WINDOW
	public void ShowConflictData(){
		// Opens only when the pending cloud snapshot belongs to the same account as the local
		// data. The window receives a freshly built local snapshot together with the cloud one.
		if(this.currentUIRoot != null && this.isLocalAndGoogleSameAccount && this.cloudDataPrefs.idGooglePlay == this.prefsData.idGooglePlay ){
			GameObject go = NGUITools.AddChild( this.currentUIRoot, this.wdCloudConflict);
			GUIWdCloudConflict windows = go.GetComponentInChildren<GUIWdCloudConflict>();
			windows.Init(this.GetPreferences(), this.cloudDataPrefs);
		}
	}
	public void ShowConflictDifferentUser(PlayerPrefStore dataPrefs = null){
		// The mismatch window is skipped if the user already disabled the cloud, or if a
		// ManagerTime exists and reports no internet; when there is no ManagerTime, the offline
		// check does not apply.
		if(this.disableCloudByConflictUser){
			return;
		}
		if(Singleton<ManagerTime>.instance != null && !Singleton<ManagerTime>.instance.isInternetAvailable ){
			Logger.Log(this.TAG, "Could not ShowConflictDifferentUser because internet not available: "+this.prefsData.idGooglePlay+", google: "+Singleton<ManagerSocial>.instance.PlayerId());
			return;
		}
		if(this.currentUIRoot != null){
			GameObject go = NGUITools.AddChild( this.currentUIRoot, this.wdCloudConflictBetweenAccounts);
			GUIWdCloudConflictBetweenUser windows = go.GetComponentInChildren<GUIWdCloudConflictBetweenUser>();
			// dataPrefs is the downloaded snapshot when ReadDataDaily calls this; the login, save,
			// load and CheckConflict paths pass null.
			windows.Init(dataPrefs);
		}
	}
	public void ShowOverriteDatas(PlayerPrefStore dataPrefs, bool isCloud){
		if(this.currentUIRoot != null){
			GameObject go = NGUITools.AddChild( this.currentUIRoot, this.wdOverriteData);
			GUIWdOverrideCloudData windows = go.GetComponentInChildren<GUIWdOverrideCloudData>();
			windows.Init(dataPrefs, isCloud);
		}
	}
	public void ShowLoginCanceled(){
		GameObject go = NGUITools.AddChild( this.currentUIRoot, this.wdLoginCanceled);
	}
	// TIMER PLAYED
	private float getTimePlayed(){
		// Returns the seconds since the previous call and moves the marker forward, so each
		// interval is counted once. Example: with the marker at 0, a Save at 120 s adds 120; the
		// next Save at 150 s adds 30.
		float add = Time.realtimeSinceStartup - this.realTimeYetAdded;
		this.realTimeYetAdded = Time.realtimeSinceStartup;
		return add;
	}
	// CREATE EVENTS
	void OnEnable(){
		// Cloud reads feed OnCloudReadData, autosave signals trigger a local and cloud save, and
		// each UI root enable rechecks pending conflicts. OnDisable removes the same handlers so
		// the static events stop calling this instance.
		CloudManager.OnCloudReadData += this.OnCloudReadData;
		AutoSave.OnAutosaveCloudSignal += this.SaveLocalAndCloud;
		UIRootController.OnUIRootEnable += CheckConflict;
	}
	void OnDisable(){
		CloudManager.OnCloudReadData -= this.OnCloudReadData;
		AutoSave.OnAutosaveCloudSignal -= this.SaveLocalAndCloud;
		UIRootController.OnUIRootEnable -= CheckConflict;
	}
	void Start(){
		Logger.Log(TAG, "Checking user logged " );
		this.realTimeYetAdded = 0;
		this.isInChallengeMode = false;
		this.canReadData = true;
		this.cloudDataPrefs = null;
		this.isReadFirstTimeSucessfully = false;
		this.disableCloudByConflictUser = false;
		// Load must run before CheckUserLogged, because the login check reads idGooglePlay from
		// the stored data.
		this.Load();
		this.CheckUserLogged();
	}
	public void ClearCloudPrefs(){
		// Returns to the state before any cloud read: a read is armed, nothing is pending and the
		// first read is not done. The next matching login therefore downloads and compares again.
		this.canReadData = true;
		this.cloudDataPrefs = null;
		this.isReadFirstTimeSucessfully = false;
	}
	void OnApplicationPause(bool pause) {
		// Pausing drops the cloud state. Resuming with a stored account logs in again, which
		// re-runs OnAuthenticateResult and the download.
		if (pause){
			Logger.Log(TAG, "Removing data prefs");
			this.ClearCloudPrefs();
		}else{
			if(isLocalUserLoged){
				Logger.Log(TAG, "Esta logado en este juego por tanto procedemos a descargar datos de la nube: "+this.prefsData.idGooglePlay);
				Singleton<ManagerSocial>.instance.Login(this.OnAuthenticateResult, false);
			}
		}
	}
	//Google play login event
	private void CheckUserLogged(){
		// Listeners are notified here at startup, before any cloud read, and again from
		// OnCloudReadData and ReadDataDaily when a read ends or is deferred.
		if(OnPlayerPrefsCloudInitialized != null){
			OnPlayerPrefsCloudInitialized();
		}
		// Only an install that already stored an account id logs in here; without one, no login
		// starts from this method.
		if(isLocalUserLoged){
			Logger.Log(TAG, "Esta logado en este juego por tanto procedemos a descargar datos de la nube: "+this.prefsData.idGooglePlay);
			Singleton<ManagerSocial>.instance.Login(this.OnAuthenticateResult, false);
		}
	}
	// Manage autheticate result
	void OnAuthenticateResult(bool success) {
		if (success) {
			string idLocal = this.prefsData.idGooglePlay;
			//compare id to check if is the same account
			if(idLocal == string.Empty || this.prefsData.idGooglePlay == Singleton<ManagerSocial>.instance.PlayerId()){
				Logger.Log(TAG,"Download cloud after success login: "+Singleton<ManagerSocial>.instance.PlayerId());
				this.canReadData = true;
				this.prefsData.idGooglePlay = Singleton<ManagerSocial>.instance.PlayerId();
				this.GetCloud();
			}else{
				Logger.Log(TAG,"ShowConflictDifferentUser local: "+this.prefsData.idGooglePlay+" google: "+Singleton<ManagerSocial>.instance.PlayerId());
				this.ShowConflictDifferentUser(null);
			}
		}
	}
	// =================================================================================================================================================
	// SETTERS
	// =================================================================================================================================================
	public void SetFloat(string key, float value){
		// After the ObscuredPrefs write, AddKey records the key so that GetPreferences includes it
		// in the cloud snapshot.
		if(useObscurePrefs){
			ObscuredPrefs.SetFloat(key, value);
		}else{
			this.SetFloatUnity(key, value);
		}
		this.AddKey(key, true);
	}
	public void SetInt(string key, int value){
		if(useObscurePrefs){
			ObscuredPrefs.SetInt(key, value);
		}else{
			this.SetIntUnity(key, value);
		}
		this.AddKey(key, true);
	}
	public void SetString(string key, string value){
		if(useObscurePrefs){
			ObscuredPrefs.SetString(key, value);
		}else{
			this.SetStringUnity(key, value);
		}
		this.AddKey(key, true);
	}
	public void SetBool(string key, bool value){
		if(useObscurePrefs){
			ObscuredPrefs.SetBool(key, value);
		}else{
			this.SetBoolUnity(key, value);
		}
		this.AddKey(key, true);
	}

	// =================================================================================================================================================
	// GETTERS
	// =================================================================================================================================================
	public float GetFloat( string key, float defaultValue){
		// Getters never touch the key list; a missing key yields the given default.
		if(useObscurePrefs){
			return ObscuredPrefs.GetFloat(key, defaultValue);
		}else{
			return this.GetFloatUnity(key, defaultValue);
		}
	}
	public int GetInt( string key, int defaultValue){
		if(useObscurePrefs){
			return ObscuredPrefs.GetInt(key, defaultValue);
		}else{
			return this.GetIntUnity(key, defaultValue);
		}
	}
	/// <summary>
	/// With no default argument, the result for a missing key is whatever ObscuredPrefs returns by
	/// default.
	/// </summary>
	public int GetInt( string key){
		if(useObscurePrefs){
			 return ObscuredPrefs.GetInt(key);
		}else{
			return this.GetIntUnity(key);
		}
	}
	public string GetString( string key, string defaultValue){
		if(useObscurePrefs){
			return ObscuredPrefs.GetString(key, defaultValue);
		}else{
			return this.GetStringUnity(key, defaultValue);
		}
	}
	public string GetString( string key){
		if(useObscurePrefs){
			return ObscuredPrefs.GetString(key);
		}else{
			return this.GetStringUnity(key);
		}
	}
	/// <summary>
	/// A missing key reads as false.
	/// </summary>
	public bool GetBool(string key){ return this.GetBool(key, false); }
	public bool GetBool(string key, bool value){
		if(useObscurePrefs){
			return ObscuredPrefs.GetBool(key, value);
		}else{
			return this.GetBoolgUnity(key, value);
		}
	}
	public bool HasKey(string key){
		// Checks the same store the setters write to.
		if(useObscurePrefs){
			return ObscuredPrefs.HasKey(key);
		}else{
			return PlayerPrefs.HasKey(key);
		}
	}

	// =================================================================================================================================================
	// UTILS
	// =================================================================================================================================================
	private string EncryptedKey(string key){
		// Gives the key name as ObscuredPrefs stores it, so the key list matches the PlayerPrefs
		// entries that GetKeyToSavePreferences later reads directly.
		if(useObscurePrefs){
			return ObscuredPrefs.EncryptKey(key);
		}else{
			return key;
		}
	}
	// =================================================================================================================================================
	// UNITY SETTERS VALUES
	// =================================================================================================================================================
	private void SetFloatUnity(string key, float value){
		// Plain PlayerPrefs writers. SaveKeyToSavePreferences uses them to restore cloud items,
		// and they record the key exactly as given.
		PlayerPrefs.SetFloat(key, value);
		this.AddKey(key, false);
	}
	private void SetIntUnity(string key, int value){
		PlayerPrefs.SetInt(key, value);
		this.AddKey(key, false);
	}
	private void SetIntUnity(string key){
		PlayerPrefs.SetInt(key, 0);
		this.AddKey(key, false);
	}
	private void SetStringUnity(string key, string value){
		PlayerPrefs.SetString(key, value);
		this.AddKey(key, false);
	}
	private void SetStringUnity(string key){
		PlayerPrefs.SetString(key, string.Empty);
		this.AddKey(key, false);
	}
	private void SetBoolUnity(string key, bool value){
		// Bools are stored as the ints 1 and 0.
		int intValue = (value) ? 1 : 0;
		this.SetIntUnity(key, intValue);
	}
	// =================================================================================================================================================
	// UNITY GETTERS VALUES
	// =================================================================================================================================================
	private float GetFloatUnity(string key){
		return PlayerPrefs.GetFloat(key);
	}
	private float GetFloatUnity(string key, float defaultValue){
		return PlayerPrefs.GetFloat(key, defaultValue);
	}
	private int GetIntUnity(string key){
		return PlayerPrefs.GetInt(key);
	}
	private int GetIntUnity(string key, int defaultValue){
		return PlayerPrefs.GetInt(key, defaultValue);
	}
	private string GetStringUnity(string key, string defaultValue){
		return PlayerPrefs.GetString(key, defaultValue);
	}
	private string GetStringUnity( string key ){
		return PlayerPrefs.GetString(key);
	}
	private bool GetBoolgUnity( string key, bool value ){
		int defValue = (value) ? 1 : 0;
		// Only a stored 1 reads as true. Example: a missing key with default true returns 1, so
		// the result is true; a stored 2 reads as false.
		return PlayerPrefs.GetInt(key, defValue) == 1 ? true : false;
	}
	// =================================================================================================================================================
	// STORE GLOBAL PLAYER PREFS KEYS
	// =================================================================================================================================================
	//Adds to the keys list
	private void AddKey(string key, bool usingObscurePrefs){
		// Keeps the list free of duplicates, comparing obscured keys in encrypted form and plain
		// keys as given. Example: two SetInt calls on the same key leave one entry.
		if(usingObscurePrefs && !this.prefsData.keys.Contains(this.EncryptedKey(key))){
			this.prefsData.keys.Add(this.EncryptedKey(key));
		}else if(!usingObscurePrefs && !this.prefsData.keys.Contains(key)){
			this.prefsData.keys.Add(key);
		}
	}
	// Saves locally the custom playerprefs
	public void Save(){
		// add the time in local saved
		this.prefsData.playerGlobalPlayTime += this.getTimePlayed();

		if(useObscurePrefs){
			// The whole prefsData object, key list included, is written as JSON under GLOBAL_KEY.
			ObscuredPrefs.SetString(this.GLOBAL_KEY, JsonUtility.ToJson(this.prefsData));
		}else{
			PlayerPrefs.SetString(this.GLOBAL_KEY, JsonUtility.ToJson(this.prefsData));
		}
	}
	/// <summary>
	/// Writes without adding play time and then reloads, so prefsData matches exactly what was
	/// stored. The overwrite coroutines call it after replacing the account and time fields.
	/// </summary>
	private void SaveOnReset(){
		if(useObscurePrefs){
			ObscuredPrefs.SetString(this.GLOBAL_KEY, JsonUtility.ToJson(this.prefsData));
		}else{
			PlayerPrefs.SetString(this.GLOBAL_KEY, JsonUtility.ToJson(this.prefsData));
		}
		this.Load();
	}
	// listener to save local data event
	private void SaveLocalAndCloud(){
		// Saves locally first; after a successful cloud write, SaveCloud calls Save again to
		// persist lastIdSaved.
		this.Save();
		this.SaveCloud();
	}
	// Loads locally the global playerprefs
	public void Load(){
		string strStore = string.Empty;
		if(useObscurePrefs){
			strStore = ObscuredPrefs.GetString(this.GLOBAL_KEY, string.Empty);
		}else{
			strStore = PlayerPrefs.GetString(this.GLOBAL_KEY, string.Empty);
		}
		
		// An empty string or "{}" counts as no stored data, and defaults are generated instead.
		if( strStore != string.Empty && strStore != "{}" ){
			ManagerPlayerPrefsData readDataSore = new ManagerPlayerPrefsData();
			JsonUtility.FromJsonOverwrite ( strStore, readDataSore );

			// Fields are copied into the existing prefsData rather than replacing the object, and
			// the keys list is taken over from the parsed object.
			this.prefsData.lastTimeSaved = readDataSore.lastTimeSaved;
			this.prefsData.id = readDataSore.id;
			this.prefsData.lastIdSaved = readDataSore.lastIdSaved;
			this.prefsData.deviceName = readDataSore.deviceName;
			this.prefsData.keys = readDataSore.keys;
			this.prefsData.idGooglePlay = readDataSore.idGooglePlay;
			this.prefsData.playerGlobalPlayTime = readDataSore.playerGlobalPlayTime;
			this.prefsData.isPlayedYet = readDataSore.isPlayedYet;

		}else{
			this.LoadDefaultData();
		}	
	}
	private void LoadDefaultData(){
		// Reset level sata
		this.prefsData.Reset();

		DateTime currentTime= DateTime.Now;
		// generate hot data
		this.prefsData.lastTimeSaved = currentTime.ToBinary();
		// A fresh install sets both id and lastIdSaved to this device's id, so ReadDataDaily
		// treats this device as the last writer when it compares against the cloud id.
		this.prefsData.id = this.prefsData.lastIdSaved = getDeviceID();
		try{
			// If reading the device model throws, the name is left empty and a warning is logged.
			this.prefsData.deviceName = SystemInfo.deviceModel;
		}catch(Exception e){
			Logger.LogWarning("ManagerPlayerPrefs", "Elemento mal parseado en Load: "+e.Message);
			this.prefsData.deviceName = string.Empty;
		}
	}
	// =================================================================================================================================================
	// CLOUD SAVING
	// =================================================================================================================================================
	// save preferences cloud
	public void SaveCloud(){
		if(this.canSaveCloudData){
			PlayerPrefStore prefsToSave = this.GetPreferences();
			string allData = JsonUtility.ToJson(prefsToSave);
			// The TimeSpan sent with the write takes its ticks from ToBinary of ManagerTime's
			// current date, not from playerGlobalPlayTime.
			TimeSpan timePlayed = new TimeSpan( Singleton<ManagerTime>.instance.currentDateTime.ToBinary() );
			Logger.Log(this.TAG, "Writting cloud login id: "+Singleton<ManagerSocial>.instance.PlayerId()+", we have ManagerPlayerPrefs: "+this.prefsData.idGooglePlay+" en totalPlaytime: "+timePlayed);
			Logger.Log(this.TAG, "Writting cloud: "+allData);
			Singleton<CloudManager>.instance.WriteData(allData, timePlayed);
			// After a write nothing is pending and this device becomes the last writer. A later
			// read of this same save therefore matches lastIdSaved in ReadDataDaily and is
			// discarded rather than flagged.
			this.cloudDataPrefs = null;
			this.prefsData.lastIdSaved = this.prefsData.id;
			this.Save();
		}else {
			// Logs the first failing reason in this order. Only the account-mismatch case acts,
			// opening the conflict window unless the cloud was disabled.
			if(Singleton<ManagerTime>.instance == null || !Singleton<ManagerTime>.instance.isInternetAvailable){
				Logger.Log(this.TAG, "Could not Writting cloud because internet is not started");
			}else if(Singleton<ManagerSocial>.instance.PlayerId() == string.Empty || Singleton<ManagerSocial>.instance.PlayerId().Length == 0){
				Logger.Log(this.TAG, "Could not Writting cloud because player not logged");
			}else if(this.prefsData.idGooglePlay == string.Empty || this.prefsData.idGooglePlay.Length == 0){
				Logger.Log(this.TAG, "Could not Writting cloud because idGooglePlay not started: "+this.prefsData.idGooglePlay);
			}else if(isLocalUserLoged && !this.isLocalAndGoogleSameAccount){
				Logger.Log(this.TAG, "Could not Writting cloud because usser is differente like local data or user is not logged -> local: "+this.prefsData.idGooglePlay+", google: "+Singleton<ManagerSocial>.instance.PlayerId());
				if(!this.disableCloudByConflictUser){
					this.ShowConflictDifferentUser(null);
				}
			}else if(this.cloudDataPrefs != null){
				Logger.Log(this.TAG, "Could not Writting cloud because there are conflict with downloaded cloud data -> local: "+this.prefsData.idGooglePlay+" - "+this.prefsData.deviceName+", cloud: "+this.cloudDataPrefs.idGooglePlay+" - "+this.prefsData.deviceName);
			}else if(!this.isReadFirstTimeSucessfully){
				Logger.Log(this.TAG, "Could not Writting cloud because not loaded first time from cloud ");
			}else if(this.disableCloudByConflictUser){
				Logger.Log(this.TAG, "Could not Writting cloud because user choose disable cloud to conflict user account");
			}else{
				Logger.Log(this.TAG, "Could not Writting don't know the reason ");
			}
		}		
	}
	// Manage PlayerPrefs for save
	private PlayerPrefStore GetPreferences(){
		PlayerPrefStore returnPrefs = new PlayerPrefStore();
		// lastTimeSaved is set to now rather than copied, and hardCurrency is 0 when there is no
		// ManagerBilling.
		DateTime currentTime = DateTime.Now;									//currentTime
		returnPrefs.lastTimeSaved = currentTime.ToBinary();						//date to save
		returnPrefs.playerGlobalPlayTime = this.prefsData.playerGlobalPlayTime;	//total time played
		returnPrefs.id = this.prefsData.id;										//device id
		returnPrefs.deviceName = this.prefsData.deviceName;						//device name
		returnPrefs.idGooglePlay = this.prefsData.idGooglePlay;					//google play id
		returnPrefs.hardCurrency = ( Singleton<ManagerBilling>.instance != null ) ? Singleton<ManagerBilling>.instance.GetBalance( CurrencyType.HARD_CURRENCY ) : 0;
		// Makes one item per recorded key, in list order, with each value read back as text.
		returnPrefs.objects = new PlayerPrefStoreItem[this.prefsData.keys.Count];
		int i = 0;
		foreach(string key in this.prefsData.keys){
			returnPrefs.objects[i] = new PlayerPrefStoreItem(key, this.GetKeyToSavePreferences(key));
			i++;
		}	
		return returnPrefs;
	}
	// request to download preferences cloud
	public void GetCloud(){
		if(this.canLoadCloudData){
			Logger.Log("Getting cloud login id: "+Singleton<ManagerSocial>.instance.PlayerId()+", we have ManagerPlayerPrefs: "+this.prefsData.idGooglePlay);
			// Only requests the load; the result comes back later through OnCloudReadData.
			Singleton<CloudManager>.instance.LoadGame(); // load if there is one

		}else{
			// Logs the first failing reason and handles an account mismatch the same way SaveCloud
			// does.
			if(Singleton<ManagerSocial>.instance.PlayerId() == string.Empty || Singleton<ManagerSocial>.instance.PlayerId().Length == 0){
				Logger.Log(this.TAG, "Could not get cloud because player not logged");
			}else if(this.prefsData.idGooglePlay == string.Empty || this.prefsData.idGooglePlay.Length == 0){
				Logger.Log(this.TAG, "Could not get cloud because idGooglePlay not started: "+this.prefsData.idGooglePlay);
			}else if(isLocalUserLoged && !this.isLocalAndGoogleSameAccount){
				Logger.Log(this.TAG, "Could not get cloud because usser is differente like local data or user is not logged -> local: "+this.prefsData.idGooglePlay+", google: "+Singleton<ManagerSocial>.instance.PlayerId());
				if(!this.disableCloudByConflictUser){
					this.ShowConflictDifferentUser(null);
				}
			}else if(this.cloudDataPrefs != null){
				Logger.Log(this.TAG, "Could not get cloud because there are conflict with downloaded cloud data -> local: "+this.prefsData.idGooglePlay+" - "+this.prefsData.deviceName+", cloud: "+this.cloudDataPrefs.idGooglePlay+" - "+this.prefsData.deviceName);
			}else if(this.disableCloudByConflictUser){
				Logger.Log(this.TAG, "Could not Writting cloud because user choose disable cloud to conflict user account");
			}else if(this.isInChallengeMode){
				Logger.Log(this.TAG, "Could not Writting cloud because we are in challenge mode");
			}else if(!this.canReadData){
				Logger.Log(this.TAG, "Could not get cloud because flag 'canReadData' is false");
			}else{
				Logger.Log(this.TAG, "Could not get don't know the reason ");
			}
		}
	}
	// get preferences
	private void OnCloudReadData(string data){
		// Reads that arrive while loading is not allowed are dropped, such as a second read after
		// ReadDataDaily has cleared canReadData.
		if(this.canLoadCloudData){	
			Logger.Log(this.TAG, "OnCloudReadData: "+data);
			this.cloudDataPrefs = null;
			// Non-empty data is parsed into a new snapshot and passed to ReadDataDaily for
			// judging.
			if(data != null && data.Length > 0){
				this.cloudDataPrefs = new PlayerPrefStore();

				JsonUtility.FromJsonOverwrite ( data, this.cloudDataPrefs );
				if(this.cloudDataPrefs != null ){
					this.ReadDataDaily();
				}else{
					Logger.Log(this.TAG, "Empty datas al parsear");
					this.cloudDataPrefs = null;
					this.isReadFirstTimeSucessfully = true;
					if(OnPlayerPrefsCloudInitialized != null){
						OnPlayerPrefsCloudInitialized();
					}
				}
			}else{
				// When no cloud save exists, the first read counts as done, which unlocks cloud
				// saving.
				Logger.Log(this.TAG, "Empty datas");
				this.cloudDataPrefs = null;
				this.isReadFirstTimeSucessfully = true;
				if(OnPlayerPrefsCloudInitialized != null){
					OnPlayerPrefsCloudInitialized();
				}
			}
		}
	}
	// =================================================================================================================================================
	// LOCAL CLEAN AND STORE DATA CONFLICT
	// =================================================================================================================================================
	// Choose local data to write in cloud
	public void OverriteCloudWithLocal(){
		StartCoroutine(this.OverriteCloudWithLocalCoroutine());
	}
	private IEnumerator OverriteCloudWithLocalCoroutine(){
		Logger.Log(this.TAG, "Overriting cloud datas with local");
		// Choosing local clears the pending data and marks the first read done so SaveCloud can
		// write. canReadData stays false so the cloud is not read back into a new conflict, and
		// PlayerPrefs.Save flushes to disk after a short wait.
		this.cloudDataPrefs = null;
		this.canReadData = false;
		this.isReadFirstTimeSucessfully = true;
		this.disableCloudByConflictUser = false;
		this.SaveCloud();
		yield return new WaitForSeconds(0.2f);
		PlayerPrefs.Save();
	}

	// Overrite local with Cloud same ids
	// -------------------------------------------------------------------------------------------
	// RESET APP
	// -------------------------------------------------------------------------------------------
	public void OverritePlayerPrefs(PlayerPrefStore store){
		StartCoroutine(this.OverritePlayerPrefsCoroutine(store));
	}
	private IEnumerator OverritePlayerPrefsCoroutine(PlayerPrefStore store){
		// Runs in this order: saving stops, all PlayerPrefs are wiped, including the GLOBAL_KEY
		// entry, and cloud items are written back. Then AutoLoad runs, the time and last-writer
		// fields are copied and prefsData is stored and reloaded. Finally prefs are flushed, flags
		// block another read, saving resumes and the main scene loads in RESET mode. Each 0.2 s
		// wait yields between steps.
		OnStopSave(true);
		Logger.Log(this.TAG, "[CONFLICT CLOUD] Overriting loca datas with cloud");
		PlayerPrefs.DeleteAll();
		yield return new WaitForSeconds(0.2f);
		Logger.Log(this.TAG, "[CONFLICT CLOUD] Remove all playerprefs keys");
		Logger.Log(this.TAG, "[CONFLICT CLOUD] Adding new keys to playerprefs");
		// Each item's type is inferred from its text, and keys not already in the in-memory key
		// list are added.
		foreach(PlayerPrefStoreItem prefs in store.objects){
			this.SaveKeyToSavePreferences( prefs.name, prefs.value);
		}
		Logger.Log(this.TAG, "[CONFLICT CLOUD] Added new keys to playerprefs");
		yield return new WaitForSeconds(0.2f);
		AutoLoad.LaunchAutoLoad();
		yield return new WaitForSeconds(0.2f);
		this.prefsData.lastTimeSaved = store.lastTimeSaved;
		this.prefsData.playerGlobalPlayTime = store.playerGlobalPlayTime;
		// lastIdSaved becomes the cloud writer's id, so a later read of the same cloud save is
		// discarded.
		this.prefsData.lastIdSaved = store.id;
		this.SaveOnReset();
		yield return new WaitForSeconds(0.2f);
		PlayerPrefs.Save();
		this.cloudDataPrefs = null;
		this.canReadData = false;
		this.isReadFirstTimeSucessfully = true;
		Logger.Log(this.TAG, "[CONFLICT CLOUD] RESET");
		OnStopSave(false);

		Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.RESET, true);
	}
	// -------------------------------------------------------------------------------
	// DIFFERENTE ACCOUNTS
	// -------------------------------------------------------------------------------
	// Overrite local with Cloud differente ids
	public void OverriteDifferentsAccounts(PlayerPrefStore store){
		StartCoroutine(this.OverriteDifferentsAccountsCoroutine(store));
	}
	private IEnumerator OverriteDifferentsAccountsCoroutine(PlayerPrefStore store){
		// Unlike the same-account path, prefsData is reset before restoring, and the game is
		// restarted through the Android plugin instead of reloading a scene.
		OnStopSave(true);
		Logger.Log(this.TAG, "[CONFLICT USER] Changing accounts on conflict");
		PlayerPrefs.DeleteAll();
		yield return new WaitForSeconds(0.2f);
		Logger.Log(this.TAG, "[CONFLICT USER] Remove all playerprefs keys");
		this.prefsData.Reset();
		// With a null store nothing is restored: the account switches to the current social id
		// with empty data, and canReadData ends false. With a store, the account, time and last
		// writer come from it, and canReadData ends true.
		if(store != null){
			Logger.Log(this.TAG, "[CONFLICT USER] Adding new keys to playerprefs");
			foreach(PlayerPrefStoreItem prefs in store.objects){
				this.SaveKeyToSavePreferences( prefs.name, prefs.value);
			}
			Logger.Log(this.TAG, "[CONFLICT USER] Added new keys to playerprefs");
		}else{
			Logger.Log(this.TAG, "[CONFLICT USER] No add new keys to playerprefs because store is null. User unlogin or change account");
		}

		yield return new WaitForSeconds(0.2f);
		this.disableCloudByConflictUser = false;
		if(store != null){
			Logger.Log(this.TAG, "[CONFLICT USER] Changing user "+this.prefsData.idGooglePlay+" to "+store.idGooglePlay);
			this.prefsData.idGooglePlay = store.idGooglePlay;
			this.prefsData.lastTimeSaved = store.lastTimeSaved;
			this.prefsData.playerGlobalPlayTime = store.playerGlobalPlayTime;
			this.prefsData.lastIdSaved = store.id;
		}else{
			Logger.Log(this.TAG, "[CONFLICT USER] Changing user "+this.prefsData.idGooglePlay+" to "+Singleton<ManagerSocial>.instance.PlayerId());
			this.prefsData.idGooglePlay = Singleton<ManagerSocial>.instance.PlayerId();
		}
		
		this.SaveOnReset();
		yield return new WaitForSeconds(0.2f);
		PlayerPrefs.Save();
		this.cloudDataPrefs = null;
		this.canReadData = (store == null) ? false : true;
		this.isReadFirstTimeSucessfully = true;

		OnStopSave(false);
		Logger.Log(this.TAG, "[CONFLICT USER]  Reseting game app");
		this.ResetGame();
	}
	// -------------------------------------------------------
	// ON SHOW CANCEL
	public void CheckConflict(){
		// Runs each time a UI root is enabled. It leaves challenge mode outside the GAME scene and
		// opens any conflict that ReadDataDaily deferred because no UI root existed.
		MainScene currentMainScene = Singleton<ManagerScenes>.instance.GetCurrentMainScene();
		if(currentMainScene != MainScene.GAME ){
			this.isInChallengeMode = false;
		}
		// AUTOMATIC CONFLICT
		if(this.isLocalUserLoged && !this.isLocalAndGoogleSameAccount){
			Logger.Log(this.TAG, "CheckConflict -> local: "+this.prefsData.idGooglePlay+", google: "+Singleton<ManagerSocial>.instance.PlayerId());
			if(!this.disableCloudByConflictUser){
				this.ShowConflictDifferentUser(null);
			}
		}else if(this.cloudDataPrefs != null && this.cloudDataPrefs.idGooglePlay.Length > 0){
			//CONFLICT WITH DIFFERENTE HASH AND SAVE
			this.ShowConflictData();            
		}
	}
	// -------------------------------------------------------
	// ON GET CLOUD DATE
	private void ReadDataDaily(){
		Logger.Log(this.TAG, "ReadDataDaily ids data -> local: "+this.prefsData.idGooglePlay+" cloud: "+this.cloudDataPrefs.idGooglePlay+" google: "+Singleton<ManagerSocial>.instance.PlayerId());
		Logger.Log(this.TAG, "ReadDataDaily hot datas -> local [device:"+this.prefsData.lastIdSaved+", timePlayed: "+this.prefsData.playerGlobalPlayTime+"] cloud [id:"+this.cloudDataPrefs.id+", timePlayed: "+this.cloudDataPrefs.playerGlobalPlayTime+"] ");

		// Clearing this before branching makes canLoadCloudData false, so duplicate reads are
		// ignored until the flag is re-armed.
		this.canReadData = false;// when it loaded its true but change canReadData to avoid conflict
		if(this.isLocalAndGoogleSameAccount){
			//CONFLICT WITH DIFFERENTE HASH AND SAVE
			if(this.cloudDataPrefs.idGooglePlay != this.prefsData.idGooglePlay){
				Logger.Log(this.TAG, "Conflict between users on ReadDataDaily -> local: "+this.prefsData.idGooglePlay+", google: "+Singleton<ManagerSocial>.instance.PlayerId());
				if(this.currentUIRoot != null){
					if(!this.disableCloudByConflictUser){
						this.ShowConflictDifferentUser(cloudDataPrefs);
					}
				}else{
					if(OnPlayerPrefsCloudInitialized != null){
						OnPlayerPrefsCloudInitialized();
					}
				}
			}else if( this.prefsData.lastIdSaved != this.cloudDataPrefs.id || this.prefsData.playerGlobalPlayTime < this.cloudDataPrefs.playerGlobalPlayTime){
				Logger.Log(this.TAG, "Conflict with other device or cloud time up than local");
				if(this.currentUIRoot != null){
					this.ShowConflictData();
				}else{
					if(OnPlayerPrefsCloudInitialized != null){
						OnPlayerPrefsCloudInitialized();
					}
				}
			}else{
				// The cloud adds nothing new, so it is dropped and cloud saving is unlocked.
				Logger.Log(this.TAG, "Discard cloud because is a the same device local or timePlayed is mayor than local");
				if(OnPlayerPrefsCloudInitialized != null){
					OnPlayerPrefsCloudInitialized();
				}
				this.cloudDataPrefs = null;	
				this.isReadFirstTimeSucessfully = true;			
			}
		}else if(this.isLocalUserLoged && !this.isLocalAndGoogleSameAccount){
			Logger.Log(this.TAG, "Conflict between users on download -> local: "+this.prefsData.idGooglePlay+", google: "+Singleton<ManagerSocial>.instance.PlayerId());
			if(this.currentUIRoot != null){
				if(!this.disableCloudByConflictUser){
					this.ShowConflictDifferentUser(cloudDataPrefs);
				}
			}else{
				if(OnPlayerPrefsCloudInitialized != null){
					OnPlayerPrefsCloudInitialized();
				}
			}
			// The first-read flag stays false, so cloud writes remain blocked until the account
			// conflict is resolved.
			this.isReadFirstTimeSucessfully = false;
		}else{
			Logger.Log(this.TAG, "Discard we don't know de reason");
			this.isReadFirstTimeSucessfully = true;
			if(OnPlayerPrefsCloudInitialized != null){
				OnPlayerPrefsCloudInitialized();
			}
		}			
	}
	// -------------------------------------------------------
	// Retrieve unique device id
	public static string getDeviceID()
	 {
		string deviceId = "no encontrado";
		// On Android, reads android_id from Settings.Secure through JNI; other platforms get the
		// placeholder string, so they all share one id.
		if(Application.platform == RuntimePlatform.Android){
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject contentResolver = obj_Activity.Call<AndroidJavaObject>("getContentResolver");
			AndroidJavaClass Secure = new AndroidJavaClass("android.provider.Settings$Secure");
			deviceId = Secure.CallStatic<string>("getString", contentResolver, "android_id");
		}

		return deviceId;
    }
	// android plugin class used to reset the game
	private static AndroidJavaClass noodlePermissionGranterClass;
	// current unity player activity to use on plugins
	private static AndroidJavaObject activity;
	//method to reset game to first init
	private void ResetGame(){
		Logger.Log(this.TAG, "Reseting game loading android class");
		// load java reset class. Is on plugins android project
		noodlePermissionGranterClass = new AndroidJavaClass("com.dratavio.reset.ResetGame");
		// init current activity in android 
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		// call plugin to reset game
		Logger.Log(this.TAG, "Calling plugin to reset game");
		// Passes the current activity to the plugin's static ResetGameApp method.
		noodlePermissionGranterClass.CallStatic("ResetGameApp", new object[1]{activity});
		Logger.Log(this.TAG, "Called plugin to reset game");
	}
	// -------------------------------------------------------
	// GET AND SAVE IN PREFERENCES FROM CLOUD
	// -------------------------------------------------------
	private string GetKeyToSavePreferences(string key){
		// Cloud items are text, so the value is probed as a string, then an int, then a float,
		// each with a sentinel default that means absent. Example: a key holding int 7 misses the
		// string lookup and yields "7". A string equal to "wrong_key", an int equal to
		// int.MinValue or a float equal to float.MinValue counts as absent, and nothing found
		// yields an empty string.
		string loadedValue  = this.GetStringUnity(key, "wrong_key");
		if(loadedValue == "wrong_key"){
			int defaultValueInt = int.MinValue;
			int intValue = this.GetIntUnity(key, defaultValueInt);
			if( intValue == defaultValueInt){
				float defaultValueFloat =  float.MinValue;
				float floatValue = this.GetFloatUnity(key, defaultValueFloat);
				if( floatValue == defaultValueFloat ){
					loadedValue = string.Empty;
				}else{
					loadedValue = floatValue + string.Empty;
				}
			}else{
				loadedValue = intValue + string.Empty;
			}
		}
		return loadedValue;
	}
	private void SaveKeyToSavePreferences(string key, string value){
		float floatValue = 0;
		// Float is tried first, so numeric text such as "7" is written as the float 7; text that
		// does not parse as a number is stored as a string.
		if(float.TryParse( value, out floatValue )){
			SetFloatUnity(key, floatValue);
		}else{
			int intValue = 0;
			if(int.TryParse( value, out intValue )){
				SetIntUnity(key, intValue);
			}else{
				SetStringUnity(key, value);
			}
		}
	}
	// ---------------------------------------------------------------------------

	public void FakeNewDatas(){
		StartCoroutine(this.FakeNewDatasCoroutine());
	}
	private IEnumerator FakeNewDatasCoroutine(){
		yield return new WaitForSeconds(2.3f);
		// After 2.3 s, reads a JSON file from the given Assets/Resources path and hands its text
		// to CloudManager.CloudReadData.
		Singleton<CloudManager>.instance.CloudReadData(UtilFormat.LoadFileLikeString("./Assets/Resources/TestingCloudJSON.json"));
	}
	public void FakeUserAccount(){
		StartCoroutine(this.FakeUserAccountCoroutine());
	}
	private IEnumerator FakeUserAccountCoroutine(){
		yield return new WaitForSeconds(2.3f);
		// Same as FakeNewDatasCoroutine, with a different JSON file.
		Singleton<CloudManager>.instance.CloudReadData(UtilFormat.LoadFileLikeString("./Assets/Resources/TestingCloudJSON_UserAccount.json"));
	}
}
