/*
 * Sets a sprite's name from a car's ID. Initialize must run first to cache the UISprite; otherwise
 * UpdateGUI logs an error and returns.
 */
using UnityEngine;

public class GUISpCarIcon : MonoBehaviour {
	
	private UISprite spCarIcon;

	public void Initialize(){
		spCarIcon = GetComponent<UISprite>();
	}
	
	public void UpdateGUI(CarInfo carInfo){
		if (spCarIcon == null){
            Logger.LogError("ERROR SPRITE NO ENCONTRADO", Color.red, gameObject);
			return;
		}
		
		// For example, ID 3 yields the sprite name CarIcon3.
		spCarIcon.spriteName = "CarIcon" + carInfo.ID;
	}
}
