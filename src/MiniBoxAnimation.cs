/*
 * While enabled, loops the box sprite: after delayStart it steps spriteName up through frames
 * Tapa_0 to Tapa_(sprites-1) over duration, then back down, with the two coroutines restarting
 * each other until OnDisable stops them.
 */
using UnityEngine;
using System.Collections;

public class MiniBoxAnimation : MonoBehaviour {
	public UISprite 	spBox;
	public float 		delayStart;
	public float 		duration;
	public int			sprites;
	
	private void OnEnable() {
		StartCoroutine( StartAnimationCoroutine () );
	}
	
	private void OnDisable() {
		StopAllCoroutines();
	}	
	
	private IEnumerator StartAnimationCoroutine() {
		yield return CoroutineUtil.WaitForUnscaledSeconds(delayStart);
		
		for(float timer = 0; timer < duration; timer += Time.unscaledDeltaTime) {
			float progress = timer / duration;
			
			// The cast truncates; for example, with sprites 5 and progress 0.6, Lerp gives 2.4 and
			// frame 2, so the end frame is set after the loop.
			spBox.spriteName = "Tapa_" + (int)Mathf.Lerp(0, sprites - 1, progress);
						
			yield return null;
		}
		
		spBox.spriteName = "Tapa_" + (sprites - 1);
		
		StartCoroutine(StartCloseCoroutine());
	}
	
	private IEnumerator StartCloseCoroutine() {
		for(float timer = 0; timer < duration; timer += Time.unscaledDeltaTime) {
			float progress = timer / duration;
			
			spBox.spriteName = "Tapa_" + (int)Mathf.Lerp(sprites - 1, 0, progress);
						
			yield return null;
		}
		
		spBox.spriteName = "Tapa_" + 0;
		
		StartCoroutine(StartAnimationCoroutine());
	}
}
