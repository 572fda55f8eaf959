/*
 * Holds the game's car list as a singleton and answers queries over it by unlock state, by id and
 * by high-level progress. It also updates two local notifications from the trunk chronometers of
 * unlocked cars: one flags a full trunk, and the other carries the shortest remaining time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ManagerCarInfo : Singleton<ManagerCarInfo>
{

	public List<CarInfo> cars = new List<CarInfo>();

	public CarInfo tutorialCarInfo;

	public static int firstCar = 1;

	void Start()
	{
	}

	public CarInfo[] GetCars(bool unlock = false)
	{
		// Returns the cars whose unlock state equals the flag, so the default false gives the
		// locked cars.
		return Array.FindAll<CarInfo>(cars.ToArray(), x => x.IsUnlock() == unlock);
	}

	public CarInfo GetCarInfoById(int carId, bool offer = false)
	{
        // No match returns null.
        CarInfo currentCarInfo = cars.Find(x => x.ID == carId);
        
        return currentCarInfo;
    }

    public CarInfo[] GetCarsHighLevel(bool highLevel)
    {
        // True selects the high-level cars and false the rest; every car needs a carProgress,
        // since it is read without a check.
        return Array.FindAll<CarInfo>(cars.ToArray(), x => highLevel && x.carProgress.isHighLevel() || !highLevel && !x.carProgress.isHighLevel());
    }

    public void AdvertCarTrunkReadyToClaim()
    {
        CarInfo[] carsUnlock = cars.ToArray();

        // Only unlocked cars with a full trunk count, and any one of them turns the notification
        // on.
        CarInfo[] carsTrunkFull = Array.FindAll<CarInfo>(carsUnlock, x => x.IsUnlock() && x.carTrunkChronometer.IsFull());

        if (carsTrunkFull != null && carsTrunkFull.Length > 0)
        {
            float aux = float.MaxValue;
            CarInfo currentSelectedCar = carsTrunkFull[0];

            // get carinfo witch less timeLeft
            for (int i = 0, carsTrunkFullLength = carsTrunkFull.Length; i < carsTrunkFullLength; i++)
            {
                if (carsTrunkFull[i].carTrunkChronometer.timeLeft < aux)
                {
                    aux = carsTrunkFull[i].carTrunkChronometer.timeLeft;
                    currentSelectedCar = carsTrunkFull[i];
                }
            }
            Singleton<LocalNotificationsManager>.instance.notificacionCarTruckNotClaimed.mustShow = true;
        }
        else Singleton<LocalNotificationsManager>.instance.notificacionCarTruckNotClaimed.mustShow = false;
    }

	public void AdvertCarTrunkAvailable()
	{
		CarInfo[] carsUnlock = cars.ToArray();

		// Unlocked cars with time still left; for remaining times of 120, 45 and 300, the
		// notification gets 45.
		CarInfo[] carsTrunkAvailable = Array.FindAll<CarInfo>(carsUnlock, x => x.IsUnlock() && x.carTrunkChronometer.timeLeft > 0);

		if(carsTrunkAvailable != null && carsTrunkAvailable.Length > 0)
		{
			float aux = float.MaxValue;

			// get carinfo witch less timeLeft
			for (int i = 0, carsTrunkAvailableLength = carsTrunkAvailable.Length; i < carsTrunkAvailableLength; i++)
			{
				if (carsTrunkAvailable[i].carTrunkChronometer.timeLeft < aux)
				{
					aux = carsTrunkAvailable[i].carTrunkChronometer.timeLeft;
				}
			}
            Singleton<LocalNotificationsManager>.instance.notificacionCarTruckAvailable.mustShow = true;
			Singleton<LocalNotificationsManager>.instance.notificacionCarTruckAvailable.timeLeft = aux;
		}
		else 
		{
            // With no such car, the notification is hidden and its time reset to 0.
            Singleton<LocalNotificationsManager>.instance.notificacionCarTruckAvailable.mustShow = false;
            Singleton<LocalNotificationsManager>.instance.notificacionCarTruckAvailable.timeLeft = 0;
        }
	}
}
