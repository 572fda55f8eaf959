/*
 * Runs a stored callback and then destroys itself on Close; Init must set the callback before
 * Close is called.
 */
using UnityEngine;

public class GUIWdCustomAds : MonoBehaviour {

	public DoSomethingOnCloseAds doSomethingOnCloseAds;

	public void Close(){
		doSomethingOnCloseAds();
		Destroy(gameObject);
	}

	public void Init(DoSomethingOnCloseAds doSomethingOnCloseAds){
		this.doSomethingOnCloseAds = doSomethingOnCloseAds;
	}

}
