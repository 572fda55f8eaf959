/*
 * Plays a box-opening animation by stepping this object's sprite through frames named Tapa_ plus
 * an index, fading in a flare partway through. It then asks the gacha controller to show the cards
 * and, one second later, to reset the box. OnDisable restores the first frame so the next
 * activation starts closed.
 */
using UnityEngine;
using System.Collections;

public class BoxAnimation : MonoBehaviour 
{
    private UISprite spBox;

    public UISprite spBody;
    public UISprite spFlare;
    public GachaController gachaController;

    public float delayStart;
    public float delayFinish;
    public float duration;

    public int tapaSprites;
    public int bodySprites;

    private bool flag = true;

    private void OnEnable()
    {
		spBox = GetComponent<UISprite>();
    }

    private void OnDisable()
    {
        spBox.spriteName = "Tapa_0";
        flag = true;
    }

    public void StartAnimation()
    {
        StartCoroutine(StartAnimationCoroutine());
    }

    public void StartAnimationByClic()
    {
        // flag lets a click start the animation only once per enable, and StopAllCoroutines
        // cancels any delayed run that is waiting.
        if (flag)
        {
            flag = false;
            StopAllCoroutines();
            StartCoroutine(StartAnimationCoroutine(false));
        }
    }

	IEnumerator StartAnimationCoroutine(bool wait = true)
    {

        if (wait)
        {
            yield return CoroutineUtil.WaitForUnscaledSeconds(delayStart);
        }

        Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.gachaReward);
        // The loop advances with unscaled delta time, so it runs whatever Time.timeScale is.
        for (float timer = 0; timer < duration; timer += Time.unscaledDeltaTime) 
        {
            var progress = timer / duration;
            // With tapaSprites 5 and progress 0.5 the lerp gives 2, so Tapa_2 is shown.
            spBox.spriteName = "Tapa_" + (int)(Mathf.Lerp(0, tapaSprites - 1, progress));
            if(progress > 0.35f)
				spFlare.GetComponent<TweenAlpha>().PlayForward();
            yield return null;
        }

        // The loop exits before progress reaches 1, so the last frame is set here.
        spBox.spriteName = "Tapa_" + (tapaSprites - 1);
        yield return CoroutineUtil.WaitForUnscaledSeconds(delayFinish);
        gachaController.BoxToCards();
        yield return CoroutineUtil.WaitForUnscaledSeconds(1f);
        gachaController.ResetBox();
    }
}
