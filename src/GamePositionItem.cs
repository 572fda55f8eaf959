/*
 * Holds a location identifier string on a scene object for other code to read.
 */
using UnityEngine;

public class GamePositionItem : MonoBehaviour {
	public string locationID;
}
