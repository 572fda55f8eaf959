/*
 * Gas station map widget: FreeFastTravel marks the gas station as used, passing true, then travels
 * to the scene selected in the map controller.
 */
using UnityEngine;

public class GUIWdGasStation : MonoBehaviour
{
	//-------------------------------------------------------------------------------------------
	public GUIPnMapController mapController;
	//-------------------------------------------------------------------------------------------
	public void FreeFastTravel()
	{
		Singleton<GasStationChronoController>.instance.UseGasStation(true);
		mapController.FastTravel();
	}
}
