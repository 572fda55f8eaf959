/*
 * Component whose Start and Update methods are empty, so it does nothing.
 */
using UnityEngine;

public class GUIPnChallengeRadarFinish : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
}
