/*
 * Runs a challenge countdown on frame time: StartCountDown arms it, Update subtracts
 * Time.deltaTime each frame and sends remaining and elapsed seconds to the
 * GUI_ChallengeController, and at zero it stops and raises OnCronometerCountDownEnd. Initialize
 * must supply the controller before the timer plays.
 */
using UnityEngine;

public delegate void CountDownEnd(CountDownTimer sender);

public class CountDownTimer : MonoBehaviour
{
	/// <summary>
	/// Static, so subscribers hear every timer; the sender argument tells them apart.
	/// </summary>
	public static event CountDownEnd OnCronometerCountDownEnd;
	
    private GUI_ChallengeController guiChallengeController;
	private float time=60f;
    private float timeLeft;
    private bool play;
    private float timePassed;

    private void CountDownFinished()
    {
		if(OnCronometerCountDownEnd!=null)
			OnCronometerCountDownEnd(this);
    }

    public void Initialize(float time,GUI_ChallengeController guiController)
    {
		this.time=time;
        guiChallengeController = guiController;
    }

    public void StartCountDown(float time)
    {
		this.time=time;
        timeLeft = time;
        timePassed = 0;
        play = true;
    }

    public void PauseCountDown()
    {
        play = false;
    }

    public void ResumeCountDown()
    {
        // Once stopped or finished, timeLeft is 0, so a resume stays off.
        if(timeLeft > 0)
            play = true;
    }

    public void StopCountDown()
    {
        timeLeft = 0;
        play = false;
    }

    public float GetRemainingTime()
    {
        return timeLeft;
    }

    public float GetPassedTime()
    {
        return timePassed;
    }

    private void Update()
    {
        if (play)
        {
            timeLeft -= Time.deltaTime;
            timePassed += Time.deltaTime;
            guiChallengeController.UpdateChronometer(timeLeft);
            guiChallengeController.UpdateChronometerTotalTime(timePassed);

            // The last frame usually overshoots, e.g. 0.01 left minus a 0.02 frame gives -0.01, so
            // it is clamped and shown as 0.
            if (timeLeft <= 0)
            {
                guiChallengeController.UpdateChronometer(0);
                timeLeft = 0;
                play = false;
                CountDownFinished();
            }
        }
    }
}
