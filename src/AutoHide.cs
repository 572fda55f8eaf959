/*
 * Each time the object is enabled, a coroutine waits `time` seconds through
 * CoroutineUtil.WaitForUnscaledSeconds and then plays tweenAlpha in reverse.
 */
using UnityEngine;
using System.Collections;

public class AutoHide : MonoBehaviour
{
    public int time;
	public TweenAlpha tweenAlpha;

	void OnEnable()
    {
        // Unity stops this coroutine if the object is disabled, so the reverse tween only plays
        // when the object stays enabled for the full wait.
        StartCoroutine(Hide());
    }

    IEnumerator Hide()
    {
        yield return CoroutineUtil.WaitForUnscaledSeconds(time);
        tweenAlpha.PlayReverse();
    }
}
