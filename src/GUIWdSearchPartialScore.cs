/*
 * Shows one partial score on a background whose bottom gradient color depends on the score's sign,
 * and can remove its own GameObject.
 */
using System;
using UnityEngine;

public class GUIWdSearchPartialScore : MonoBehaviour
{
    public UISprite spBackground;

    public UILabel lbScore;

    public GUIWdSearchPartialScore()
    {
    }

    public void Destroy()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public void Init(float score)
    {
        // Only strictly positive scores get a "+" prefix and the VerdeSearchReward color; for
        // example 5 shows "+5". Zero shows "0" with RojoPrincipal.
        if (score > 0f)
        {
            this.spBackground.gradientBottom = Singleton<GUIUtils>.instance.VerdeSearchReward;
            this.lbScore.text = string.Concat("+", score);
        }
        else
        {
            this.spBackground.gradientBottom = Singleton<GUIUtils>.instance.RojoPrincipal;
            this.lbScore.text = score.ToString();
        }
    }
}
