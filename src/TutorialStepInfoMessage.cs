/*
 * Tutorial step that shows an info message panel under the current UI root, creating it only when
 * none exists, and hands itself to the panel's GUIWdTutorialInfoMessage so the panel can complete
 * it.
 */
using UnityEngine;

public class TutorialStepInfoMessage : TutorialStep
{
	GameObject instantiate;

	public override void LaunchStep() 
	{
		if(!isComplete) {
			LaunchMessageInfoStep();
		}
	}

	public override void OnComplete () {}

	void LaunchMessageInfoStep()
	{
		if(!instantiate) {
			instantiate = NGUITools.AddChild (UIRootController.currentUIRoot, pnInfoMessage);
		}

		if(instantiate.GetComponent<GUIWdTutorialInfoMessage>()) {
			instantiate.GetComponent<GUIWdTutorialInfoMessage>().Init (this);
		}
	}
}
