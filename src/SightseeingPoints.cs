/*
 * Raises a static sightseeing-reached event five seconds after Start, passing isDaily set to true,
 * but only if a handler was registered by the time Start ran.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SightseeingPoints : MonoBehaviour {

	public delegate void SightseeingReached(bool isDaily);
	private static SightseeingReached sightseeingReachedHandlers;
	public static event SightseeingReached OnSightseeingReached{
		add{sightseeingReachedHandlers += value;}
		remove{sightseeingReachedHandlers -= value;}
	}

	public bool isDaily{get; set;}

	void Start(){
	isDaily = true;
		if (sightseeingReachedHandlers != null) {
			StartCoroutine (TEST ());
		}
	}

	IEnumerator TEST(){
		yield return new WaitForSeconds(5f);
		sightseeingReachedHandlers (isDaily);
	}


}
