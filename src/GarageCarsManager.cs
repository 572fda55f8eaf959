using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows one garage car at a time and refreshes the garage widgets for it.
/// </summary>
public class GarageCarsManager : MonoBehaviour
{
	/// <summary>
	/// The garage cars in strip order.
	/// </summary>
	[System.Serializable]
	public class CarListLogic
	{
		public List<CarDummyInfo> carList = new List<CarDummyInfo>();
	}

	/// <summary>
	/// Id of the car last chosen to drive from the garage.
	/// </summary>
	public static int currentCarId;

	public CarListLogic carListLogic;
	public GUIPnCarProgress pnCarProgress;

	int currentIndex;

	void OnEnable()
	{
		CarInfo.OnCarInfoUnlocked += Refresh;
		CarProgressController.OnCarProgressLevelUp += OnCarLevelUp;
		BillingEvents.OnCurrencyBalanceChanged += OnBalanceChanged;
	}

	void OnDisable()
	{
		CarInfo.OnCarInfoUnlocked -= Refresh;
		CarProgressController.OnCarProgressLevelUp -= OnCarLevelUp;
		BillingEvents.OnCurrencyBalanceChanged -= OnBalanceChanged;
	}

	void OnCarLevelUp(CarInfo ci) { Refresh(); }

	void OnBalanceChanged(CurrencyType currency) { Refresh(); }

	/// <summary>
	/// A purchase or a balance change redraws the shown car while the garage is open.
	/// </summary>
	void Refresh()
	{
		if (GUIControllerMainMenu.instance == null || !GUIControllerMainMenu.instance.isGarageEnable) return;
		GUIControllerGarage.instance.SetCurrentCarShown(GetCurrentCarInfo());
		UpdagetGUI();
	}

	/// <summary>
	/// Shows the car asked for by a garage shortcut, else the one selected last.
	/// </summary>
	public void Initialize()
	{
		foreach (CarDummyInfo dummy in carListLogic.carList)
		{
			if (dummy.dummyCarStatus.carInfo == null)
				dummy.dummyCarStatus.carInfo = Singleton<ManagerCarInfo>.instance.GetCarInfoById(dummy.dummyCarStatus.carID);
		}

		CarInfo ci = GUIControllerGarage.instance.GetSelectedCarInfo();
		if (Singleton<ManagerScenes>.instance.goToCarDetails)
		{
			CarInfo shortcut = Singleton<ManagerCarInfo>.instance.GetCarInfoById(Singleton<ManagerScenes>.instance.idCarToShow);
			if (shortcut != null) ci = shortcut;
		}
		ShowCarWithID(ci != null ? ci.ID : ManagerCarInfo.firstCar);
	}

	/// <summary>
	/// Turns the colliders of the garage cars on or off, so they can only be tapped in the garage.
	/// </summary>
	public void SetCarButtonActive(bool active)
	{
		foreach (CarDummyInfo dummy in carListLogic.carList)
		{
			foreach (Collider c in dummy.GetComponentsInChildren<Collider>())
				c.enabled = active;
		}
	}

	public void ShowCarWithID(int carId)
	{
		int index = carListLogic.carList.FindIndex(x => x.dummyCarStatus.carInfo != null && x.dummyCarStatus.carInfo.ID == carId);
		ShowCar(index < 0 ? 0 : index);
	}

	public void ShowNextCar()
	{
		ShowCar((currentIndex + 1) % carListLogic.carList.Count);
	}

	public void ShowPreviousCar()
	{
		ShowCar((currentIndex - 1 + carListLogic.carList.Count) % carListLogic.carList.Count);
	}

	void ShowCar(int index)
	{
		currentIndex = index;
		for (int i = 0; i < carListLogic.carList.Count; i++)
		{
			carListLogic.carList[i].gameObject.SetActive(i == index);
		}
		GUIControllerGarage.instance.SetCurrentCarShown(GetCurrentCarInfo());
		UpdagetGUI();
	}

	CarInfo GetCurrentCarInfo()
	{
		return GetCurrentCarDummyInfo().dummyCarStatus.carInfo;
	}

	public CarDummyInfo GetCurrentCarDummyInfo()
	{
		return carListLogic.carList[currentIndex];
	}

	/// <summary>
	/// Refreshes every garage widget for the shown car.
	/// </summary>
	public void UpdagetGUI()
	{
		CarInfo ci = GetCurrentCarInfo();
		GUIControllerGarage garage = GUIControllerGarage.instance;

		foreach (GUIWdCarLockedRequirement wd in garage.wdCarLockedRequirement) wd.UpdateInfo(ci);
		foreach (GUIWdCarLockedRequirement wd in garage.wdUpgradeableRequirement) wd.UpdateInfo(ci);
		garage.gridCarLockedRequirement.Reposition();
		garage.gridUpgradeableRequirement.Reposition();

		if (ci.IsUnlock())
		{
			garage.guiWdCarTrunkMain.UpdateInfo(ci);
			garage.guiWdCarProgress.UpdateInfo(ci);
			garage.guiWdCarProgressUpgradesPerfomance.UpdateInfo(ci);
			garage.guiWdCarProgressUpgradesTrunk.UpdateInfo(ci);
			garage.guiWdCarUpgradeController.UpdateInfo(ci);
			garage.guiWdCarLockedRequirementHoverUpgradesButton.UpdateInfo(ci);
			pnCarProgress.UpdateInfo(ci);
		}
		garage.guiWdCarsGrid.UpdateGUI();

		Singleton<ManagerTutorial>.instance.CarSelectedInMainMenu(ci);
	}

	/// <summary>
	/// Makes the shown car the one to drive.
	/// </summary>
	public void SelectThisCar()
	{
		CarInfo ci = GetCurrentCarInfo();
		Singleton<ManagerCarLoader>.instance.selectedCarInfo = ci;
		currentCarId = ci.ID;
	}
}
