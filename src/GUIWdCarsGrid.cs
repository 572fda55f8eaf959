/*
 * Builds the garage car-selection strip. It adds one scroll element per car in the garage list and
 * keeps their transforms in the same order. It then centers the strip on the selected car.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIWdCarsGrid : MonoBehaviour
{
	public UIWidget wdScrollCarElementPrefab;

	[Header ("Tweens")]
	public TweenPosition tP_1;
	public TweenPosition tP_2;
	public TweenAlpha tA_1;
	public TweenAlpha tA_2;
	[HideInInspector]
	public List<Transform> scrollElements;

	void Start ()
	{
		foreach (CarDummyInfo carDummy in GUIControllerMainMenu.instance.garageCarsManager.carListLogic.carList) {
			// Each new element gets its carInfo before Init, because Init reads carInfo.ID to
			// choose the sprite.
			GameObject scrollElementInstance = NGUITools.AddChild(gameObject, wdScrollCarElementPrefab.gameObject);
			GUIWdScrollCarElement scrollElement = scrollElementInstance.GetComponent<GUIWdScrollCarElement> ();

			scrollElements.Add (scrollElementInstance.transform);

			scrollElement.carInfo = carDummy.dummyCarStatus.carInfo;
			scrollElement.Init ();
		}

		// The grid is laid out before centering, so the selected element's position is already
		// final when CenterScrollOnSelectedCar reads it.
		GetComponent<UIGrid> ().Reposition ();

		CarInfo carInfo = GUIControllerGarage.instance.GetSelectedCarInfo ();

		int index = GUIControllerGarage.instance.GetIndexFromCarInfo (carInfo);

		// Uses the garage's index for the selected car to pick from scrollElements. An index
		// outside the list throws.
		Transform selectedCarElement = scrollElements [index];

		GUIControllerGarage.instance.CenterScrollOnSelectedCar (selectedCarElement);
	}

	/// <summary>
	/// Makes every element recompute its available, locked or upgradeable badges.
	/// </summary>
	public void UpdateGUI ()
	{
		foreach (Transform scrollElement in scrollElements) {
			scrollElement.GetComponent<GUIWdScrollCarElement>().UpdateStatus();
		}
	}

}
