/*
 * On mouse release, branches on the static function field, which every CarButton shares, so one
 * assignment changes the action of all buttons.
 */
using UnityEngine;

public class CarButton : MonoBehaviour {
	public enum FUNCTION {
		GO_TO_CAR_VIEW = 0,
		GO_TO_FREE_VIEW = 1,
	}
	
	public static FUNCTION function;
	
	public CarInfo carInfo { get; set; }
		
	private void OnMouseUp() {
		switch(function) {
			case FUNCTION.GO_TO_CAR_VIEW: GoToCarView(); break;
            case FUNCTION.GO_TO_FREE_VIEW: GoToFreeView(); break;
		}
	}
	
	private void GoToCarView() {
	}
	
	private void GoToFreeView() {
	}
}
