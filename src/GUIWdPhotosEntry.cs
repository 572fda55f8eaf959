/*
 * Progress row for photos. On each enable it rereads the photo list from ManagerPlayerProgress and
 * passes the total and the number marked completed to the base UpdateGUI, which draws the label,
 * the bar and the completion colour.
 */
using System.Collections.Generic;

/* ==================================================================== */
public class GUIWdPhotosEntry : GUIWdExplorationEntry {
	/* ---------------------------------------------------------------- */
	List<PhotoInfo> photoInfos;

	/* ---------------------------------------------------------------- */
	void OnEnable() {
		UpdateGUI();
	}

	/* ---------------------------------------------------------------- */
	void UpdateGUI() {
		photoInfos = Singleton<ManagerPlayerProgress>.instance.photos.photoInfos;

		int total  = photoInfos.Count;
		int amount = photoInfos.FindAll(x => x.completed == true).Count;

		base.UpdateGUI(total, amount);
	}

	/* ---------------------------------------------------------------- */
}
