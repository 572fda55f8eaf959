/*
 * Runs from the Inspector context menu. It looks up three named anchor objects and calls
 * Reposition on their LookAtCarPosition components. It then looks up three named buttons and calls
 * FollowTransform.Reposition on each, passing this transform.
 */
using UnityEngine;

public class Configure2DButtons : MonoBehaviour
{
	[ContextMenu ("Configure")]
	public void Configure ()
	{
		// GameObject.Find returns null for a name that is absent or inactive, and the GetComponent
		// calls below would then throw.
		GameObject glassPosition = GameObject.Find ("WindScreenPosition");
		GameObject tyrePosition = GameObject.Find ("WheelCoverPosition");
		GameObject bodyPosition = GameObject.Find ("BodyPosition");

		glassPosition.GetComponent<LookAtCarPosition> ().Reposition ();
		tyrePosition.GetComponent<LookAtCarPosition> ().Reposition ();
		bodyPosition.GetComponent<LookAtCarPosition> ().Reposition ();

		GameObject glassButton = GameObject.Find ("wdWindScreenButton");
		GameObject tyreButton = GameObject.Find ("wdWheelCoverButton");
		GameObject carButton = GameObject.Find ("wdCarBodyButton");

		carButton.GetComponent<FollowTransform> ().Reposition (transform);
		tyreButton.GetComponent<FollowTransform> ().Reposition (transform);
		glassButton.GetComponent<FollowTransform> ().Reposition (transform);
	}
}
