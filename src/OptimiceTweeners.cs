/*
 * Runs the position, scale and rotation tweeners only while this mesh renderer is visible to a
 * camera: they are enabled by OnBecameVisible and disabled by OnBecameInvisible.
 */
using UnityEngine;


[RequireComponent(typeof( MeshRenderer))]
public class OptimiceTweeners : MonoBehaviour {

	private TweenObjectPosition tweenPos;
	private TweenObjectScale  tweenScale;
	private rotation rotation;


	/// <summary>
	/// Each tweener is looked up first with GetComponentInParent, which also checks this object
	/// itself; any that is not found stays null and is skipped later.
	/// </summary>
	void Awake () {
		//Buscando tweener en gameObject padre
		if(GetComponentInParent<TweenObjectPosition>()) tweenPos = GetComponentInParent<TweenObjectPosition>();
		else if(GetComponent<rotation>()) tweenPos = GetComponent<TweenObjectPosition>();
		if(GetComponentInParent<TweenObjectScale>()) tweenScale = GetComponentInParent<TweenObjectScale>();
		else if(GetComponent<rotation>()) tweenScale = GetComponentInParent<TweenObjectScale>();
		if(GetComponentInParent<rotation>()) rotation = GetComponentInParent<rotation>();
		else if(GetComponent<rotation>()) rotation = GetComponent<rotation>();
		// Rotation is turned off at start while the object is active, so it only spins once the
		// renderer is seen.
		if(gameObject.activeInHierarchy && rotation != null) rotation.enabled = false;
	}
	
	void OnBecameVisible () {
		//Activando tween si existe
		if(tweenPos != null) tweenPos.enabled=true;
		if(tweenScale != null ) tweenScale.enabled=true;
		if(rotation != null) rotation.enabled = true;
	}
	
	void OnBecameInvisible () {
		//Desactivando tween si existe
		if(tweenPos != null) tweenPos.enabled=false;
		if(tweenScale != null ) tweenScale.enabled=false;
		if(rotation != null) rotation.enabled = false;

	}
}
