/*
 * On each time tick, ignores the amount and refreshes the available-trunk notification.
 */
using UnityEngine;

public class ManagerCarInfoTrunkChronometer : MonoBehaviour, ITimeable
{
	public void AddTime(double timeAmount)
	{
		Singleton<ManagerCarInfo>.instance.AdvertCarTrunkAvailable();
	}
}
