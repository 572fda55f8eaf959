/*
 * Holds label and sprite references for currencies, level and progress; it has no behavior.
 */
using UnityEngine;

public class GUIWdPlayerInfo : MonoBehaviour {
	
	public UILabel lbHardCurrency;
	public UILabel lbSoftCurrency;
	public UILabel lbTickets;
	
	public UILabel lbActualLevel;
	public UILabel lbNextLevel;
	public UILabel lbProgress;
	
	public UISprite spProgress;
}
