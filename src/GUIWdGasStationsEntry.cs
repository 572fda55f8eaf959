/*
 * Progress row for gas stations. On each enable it rereads the station list from
 * ManagerPlayerProgress and passes the count of all stations and of visited ones to the base
 * UpdateGUI.
 */
using System.Collections.Generic;

/* ==================================================================== */
public class GUIWdGasStationsEntry : GUIWdExplorationEntry {
	/* ---------------------------------------------------------------- */
	List<GasStationInfo> gasStationInfos;

	/* ---------------------------------------------------------------- */
	void OnEnable() {
		UpdateGUI();
	}

	/* ---------------------------------------------------------------- */
	void UpdateGUI() {
		gasStationInfos = Singleton<ManagerPlayerProgress>.instance.gasStations.gasStationInfos;

		int total  = gasStationInfos.Count;
		// Counts the visited entries; for example, 2 visited out of 5 gives the label "2 / 5" and
		// a fill of 0.4.
		int amount = gasStationInfos.FindAll(x => x.visited == true).Count;

		base.UpdateGUI(total, amount);
	}

	/* ---------------------------------------------------------------- */
}
