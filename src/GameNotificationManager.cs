/*
 * Shows in-game messages on two channels, top (localized strings) and bottom (typed items), one at
 * a time. Game events such as ticket reload, gas station collection and free roulette either
 * launch a message at once through a static event and mark the channel busy, or push it onto a
 * stack. When the display code finishes, it calls the static LaunchNexTopNotification or
 * LaunchNextBottomNotification, which raises this manager's handler to pop and show the next item.
 * The busy flags are static and shared by all instances; OnEnable resets them to idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameNotificationManager : MonoBehaviour {
	
	public GameObject pnLevelUp;
	/// <summary>
	/// Static delegates back the public static events below, so subscribers are kept independently
	/// of any single manager instance.
	/// </summary>
	private static LaunchTopNotificationCallBack _launchTopNotification;
	private static LaunchCarNotificationCallBack _launchCarNotification;
	private static LaunchBottomNotificationCallBack _launchBottomNotification;
	private static LaunchNextTopmNotificationCallBack _nextTopNotification;
	private static LaunchNextBottomNotificationCallBack _nextBottomNotification;
	
	/// <summary>
	/// True while the channel is idle. A launch sets it false; it becomes true again when the stack
	/// is empty or a top launch is skipped.
	/// </summary>
	public static bool canPlayBottomNotif = true;
	public static bool canPlayTopNotif = true;

	/// <summary>
	/// Pending items are kept in stacks, so the most recently queued one is shown next (last in,
	/// first out).
	/// </summary>
	Stack<GameBottomNotificationItem> bottomListNotification = new Stack<GameBottomNotificationItem>();
	Stack<string> topListNotification = new Stack<string>();	

	public static event LaunchTopNotificationCallBack OnLaunchTopNotificationCallBack{
		add{
			_launchTopNotification += value;
		}
		remove{
			_launchTopNotification -= value;
		}
	}
	public static event LaunchCarNotificationCallBack OnLaunchCarNotificationCallBack{
		add{
			_launchCarNotification += value;
		}
		remove{
			_launchCarNotification -= value;
		}
	}

	public static event LaunchBottomNotificationCallBack OnLaunchBottomNotification{
		add{
			_launchBottomNotification += value;	
		}
		remove{
			_launchBottomNotification -= value;
		}
	}

	public static event LaunchNextTopmNotificationCallBack OnLaunchNextTopmNotification {
		add{
			_nextTopNotification += value;
		}
		remove{
			_nextTopNotification -= value;
		}
	}
	
	public static event LaunchNextBottomNotificationCallBack OnLaunchNextBottomNotification {
		add{
			_nextBottomNotification += value;
		}
		remove{
			_nextBottomNotification -= value;
		}
	}
	/// <summary>
	/// Returns the GameObject holding the UICamera under the first UIRoot in UIRoot.list.
	/// </summary>
	GameObject currentUIRoot{
		get{
			return UIRoot.list[0].GetComponentInChildren<UICamera>().gameObject;
		}
	}
	/// <summary>
	/// Subscribes to game events and to its own next-notification events, then marks both channels
	/// idle so a busy flag left by an earlier instance does not hold back new launches.
	/// </summary>
	void OnEnable() {
		ManagerTickets.OnTicketsAvaliable += new ManagerTickets.TicketsAvaliableCallBack(TicketReloaded);
		GasStationTrigger.OnGasStationCollected += new GasTationCollected(GasStationRepaired);	
		ManagerBulleye.OnCollectionableInfoPicked += new ManagerBulleye.CollectionableInfoPicked(CollectionableInfoPicked);
		ManagerRoulette.OnRouletteAvaliable += new ManagerRoulette.RouletteAvaliableCallBack(RouletteAvaliable);

		OnLaunchNextTopmNotification += NextTopNotification;
		OnLaunchNextBottomNotification += NextBottomNotification;

		canPlayTopNotif = true;
		canPlayBottomNotif = true;
	}
	
	/// <summary>
	/// Removing freshly created delegates works because delegate removal matches on target and
	/// method, not on the delegate instance.
	/// </summary>
	void OnDisable() {
		ManagerTickets.OnTicketsAvaliable -= new ManagerTickets.TicketsAvaliableCallBack(TicketReloaded);
		GasStationTrigger.OnGasStationCollected -= new GasTationCollected(GasStationRepaired);
		ManagerBulleye.OnCollectionableInfoPicked -= new ManagerBulleye.CollectionableInfoPicked(CollectionableInfoPicked);
		ManagerRoulette.OnRouletteAvaliable -= new ManagerRoulette.RouletteAvaliableCallBack(RouletteAvaliable);

		OnLaunchNextTopmNotification -= NextTopNotification;
		OnLaunchNextBottomNotification -= NextBottomNotification;
	}
	
	/// <summary>
	/// Notificacion ticket recargado
	/// </summary>
	public void TicketReloaded(){
		if(canPlayTopNotif) {
			canPlayTopNotif = false;
			LaunchTopNotification(Localization.Get("ingame_message_ticket"));	
			
		}else{
			topListNotification.Push(Localization.Get("ingame_message_ticket"));	
		}
	}
	
	/// <summary>
	/// Notificacion Coche reparado.
	/// </summary>
	/// <param name='id'>
	/// Identifier.
	/// </param>
	public void GasStationRepaired(string id){
		if(canPlayTopNotif) {
			canPlayTopNotif = false;
			LaunchTopNotification(Localization.Get("ingame_message_car_repaired"));	
			
		}else{
			topListNotification.Push(Localization.Get("ingame_message_car_repaired"));	
		}
	}
	
	/// <summary>
	/// Notificacion Ruleta Libre Disponible.
	/// </summary>
	public void RouletteAvaliable(){
		if(canPlayTopNotif) {
			canPlayTopNotif = false;
			LaunchTopNotification(Localization.Get("spinwheel_free_spin_available"));	
			
		}else{
			topListNotification.Push(Localization.Get("spinwheel_free_spin_available"));	
		}
		
	}

	void LaunchTopNotification(string msg){
		// When skipped, the message is discarded and the channel is marked idle again.
		if(_launchTopNotification!=null && !Scene2GameLogic.instance.onChallenge) {
			_launchTopNotification(msg);
		}else{
			canPlayTopNotif = true;
		}
	}

	/// <summary>
	/// Runs when the display code asks for the next top message; it shows one stacked message per
	/// call until the stack is empty.
	/// </summary>
	void NextTopNotification() {
		if(topListNotification.Count == 0) {
			canPlayTopNotif = true;
			return;
		}
		var msg = topListNotification.Pop();

		// A message popped during a challenge is pushed back and the channel is marked idle.
		if(_launchTopNotification!=null && !Scene2GameLogic.instance.onChallenge) {
			_launchTopNotification(msg);
		}else{
			topListNotification.Push(msg);
			canPlayTopNotif = true;
		}
	}
	
	public void CollectionableInfoPicked( BulleyeInfo info){
	}
	
	/// <summary>
	/// Queues the same ToolBox item as ToolBoxPicked, using the same busy-or-stack rule.
	/// </summary>
	void OnWrenchesPicked(){
		if(canPlayBottomNotif){
			canPlayBottomNotif = false;
			if(_launchBottomNotification!=null) {
				_launchBottomNotification(new GameBottomNotificationItem(GameNotificationType.ToolBox));
			}
		}else{
			bottomListNotification.Push(new GameBottomNotificationItem(GameNotificationType.ToolBox));
		}
	}

	public void ToolBoxPicked(){
		if(canPlayBottomNotif){
			canPlayBottomNotif = false;
			if(_launchBottomNotification!=null) {
				_launchBottomNotification(new GameBottomNotificationItem(GameNotificationType.ToolBox));
			}
		}else{
			bottomListNotification.Push(new GameBottomNotificationItem(GameNotificationType.ToolBox));
		}
	}
	
	/// <summary>
	/// Unlike NextTopNotification there is no challenge check; the bottom channel stays busy while
	/// items remain and becomes idle only on a call that finds the stack empty.
	/// </summary>
	void NextBottomNotification(){
		if(bottomListNotification.Count==0){
			canPlayBottomNotif = true;
			return;
		}
		var item = bottomListNotification.Pop();
		if(_launchBottomNotification!=null) {
			_launchBottomNotification(item);
		}
	}

	/// <summary>
	/// Entry point for the display code to request the next bottom item; it does nothing when no
	/// handler is subscribed.
	/// </summary>
	public static void LaunchNextBottomNotification(){
		if(_nextBottomNotification!=null) {
			_nextBottomNotification();
		}
	}
	public static void LaunchNexTopNotification(){
		if(_nextTopNotification!=null) {
			_nextTopNotification();
		}
	}
}

/// <summary>
/// Bottom notification payload: a type plus collectible info, which stays null when the
/// one-argument constructor is used.
/// </summary>
public class GameBottomNotificationItem{
	public GameNotificationType type;
	public BulleyeInfo collectionableInfo;

	public GameBottomNotificationItem(GameNotificationType type){
		this.type = type;
	}

	public GameBottomNotificationItem(GameNotificationType type, BulleyeInfo collectionableInfo){
		this.type = type;
		this.collectionableInfo = collectionableInfo;
	}
}
