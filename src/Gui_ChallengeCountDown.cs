/*
 * Shows a short pre-challenge countdown on an NGUI label and then starts the matching challenge
 * GUI. StartCountDown resets the label to countDownMax and runs a coroutine that subtracts one per
 * second. At zero it calls StopCountDown, which picks the challenge GUI by the type given to
 * SetChallengeType, through the parent GUI_ChallengeController found in Awake. A sound plays each
 * time the object is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gui_ChallengeCountDown : MonoBehaviour
{
    #region --- MIEMBROS PRIVADOS ---
    public UILabel countDownLabel;

    private double secondsRemaining;
    public double countDownMax = 3;

    public Gui_Challenge challenge;
    private ChallengeType challengeType;
    private GUI_ChallengeController guiChallangeController;
    #endregion

    #region --- METODOS MONO ---
    private void OnEnable()
    {
        Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.challengeCountDown);
    }

    // Use this for initialization
    void Awake ()
    {
        guiChallangeController = GetComponentInParent<GUI_ChallengeController>();
        
	}

    void Start()
    {
        countDownLabel.text = countDownMax.ToString();
    }
    #endregion
    
    #region --- METODOS PUBLICOS ---
    public void SetChallengeType(ChallengeType type)
    {
        challengeType = type;

    }

    public void StartCountDown()
    {
        // Stops any running countdown first, so a restart never runs two loops.
        StopAllCoroutines();
        countDownLabel.text = countDownMax.ToString();
        secondsRemaining = countDownMax;
        StartCoroutine("CountDown");
    }

    public void StopCountDown()
    {
        StopAllCoroutines();

        // A type not listed here starts nothing.
        switch (challengeType)
        {
            case ChallengeType.Sprint:   
                guiChallangeController.guiChallengeSprint.StartChallenge();
                break;
            case ChallengeType.Gymkhana:
                guiChallangeController.guiChallengeGymkana.StartChallenge();
                break;
            case ChallengeType.Search:
                guiChallangeController.guiChallengeSearch.StartChallenge();
                break;
            case ChallengeType.Radar:
                guiChallangeController.guiChallengeRadar.StartChallenge();
                break;

        }
      
    }
    #endregion

    #region --- METODOS PRIAVADOS ---
    private IEnumerator CountDown()
    {
        while (true)
        {
            // With countDownMax 3 the label reads 3, 2, 1, 0 at one-second steps, and then the
            // challenge starts. The wait uses scaled time.
            yield return new WaitForSeconds(1);
            secondsRemaining--;
            countDownLabel.text = secondsRemaining.ToString();

            if (secondsRemaining <= 0)
            {
                secondsRemaining = 0;
                countDownLabel.text = secondsRemaining.ToString();
                StopCountDown();
            }
        }
    }
    #endregion
}
