using UnityEngine;

/// <summary>
/// Holds the car chosen to drive and where it appears, and puts it into the game scene.
/// </summary>
public class ManagerCarLoader : Singleton<ManagerCarLoader>
{
	public delegate void CarInstantiatedCallBack(Transform car);
	public static event CarInstantiatedCallBack OnCarInstantiated;

	CarInfo _selectedCarInfo;
	/// <summary>
	/// Until something picks a car, the car last selected in the garage (else the first car).
	/// </summary>
	public CarInfo selectedCarInfo
	{
		get
		{
			if (_selectedCarInfo == null)
			{
				_selectedCarInfo = Singleton<ManagerCarInfo>.instance.GetCarInfoById(Singleton<ManagerPlayerPrefs>.instance.GetInt(GUIControllerGarage.KEY_SELECTED_CAR, ManagerCarInfo.firstCar));
				if (_selectedCarInfo == null) _selectedCarInfo = Singleton<ManagerCarInfo>.instance.cars[0];
			}
			return _selectedCarInfo;
		}
		set { _selectedCarInfo = value; }
	}

	[HideInInspector]
	public CarStatus selectedCarStatus;
	[HideInInspector]
	public Transform selectedCarTransform;
	public PointInteractionable lastPointInteractionable;
	public POIInfo currentPOIInfo;

	public void SetSpawnPoint(Vector3 position, POIInfo poiInfo, Quaternion rotation)
	{
		lastPointInteractionable = new PointInteractionable();
		lastPointInteractionable.position = position;
		lastPointInteractionable.rotation = rotation;
		currentPOIInfo = poiInfo;
	}

	/// <summary>
	/// Puts the selected car's prefab at the last point and tells the listeners.
	/// </summary>
	public void InstantiateCar()
	{
		GameObject car = Instantiate(selectedCarInfo.carPrefab, lastPointInteractionable.position, lastPointInteractionable.rotation) as GameObject;
		selectedCarStatus = car.GetComponentInChildren<CarStatus>();
		selectedCarTransform = car.transform;

		if (OnCarInstantiated != null)
		{
			OnCarInstantiated(selectedCarTransform);
		}
	}
}
