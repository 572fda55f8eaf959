/*
 * Holds a reference to a car part info popup; Sell has an empty body.
 */
using UnityEngine;

public class GUICarPartButton : MonoBehaviour {
	
	public GUICarPartInfoPopUp guiPopUpCarPartInfo;
	
	public void Sell(){
	}
}
