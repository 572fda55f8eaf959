/*
 * Empty virtual hooks that a challenge GUI overrides: start countdown, exit, retry.
 */
using UnityEngine;

public class Gui_Challenge : MonoBehaviour
{
    public virtual void StartCountDown()
    {

    }

    public virtual void ExitChallenge(bool mustSendQuitAnalitics)
    {

    }

    public virtual void RetryChallenge(bool isFinished)
    {

    }
}
