using UnityEngine;
using System.Collections;

// An object marked on the in-game radar: while enabled it checks twice a second whether the player's car is within range.
public class RadarElement : MonoBehaviour
{
	public float range = 150f;
	public bool outOfRange = true;

	void OnEnable()
	{
		StartCoroutine(CheckRange());
	}

	IEnumerator CheckRange()
	{
		while(true)
		{
			Transform car = ManagerCarLoader.instance != null ? ManagerCarLoader.instance.selectedCarTransform : null;
			outOfRange = car == null || (car.position - transform.position).sqrMagnitude > range * range;
			yield return new WaitForSeconds(0.5f);
		}
	}
}
