/*
 * Holds the colour ranges for the body, the windscreen and the wheel covers, and finds a colour
 * entry by id within the range of the given part.
 */
using System;
using UnityEngine;

public class ManagerWorkshop : Singleton<ManagerWorkshop> {

	[Header("Gama de colores")]
	public WorkShopValues bodyRange = new WorkShopValues(CarPart.Body);
	public WorkShopValues WindScreenRange = new WorkShopValues(CarPart.WindScreen);
	public WorkShopValues WheelCoverRange = new WorkShopValues(CarPart.WheelCover);

	public ColorInfo GetMaterialById(string id, CarPart type ){
		ColorInfo item = null;
		WorkShopValues workShopValues = null;
		switch (type) {
			case CarPart.Body:
				workShopValues = bodyRange;
				break;
			case CarPart.WindScreen:
				workShopValues = WindScreenRange;
				break;
			case CarPart.WheelCover:
				workShopValues = WheelCoverRange;
				break;
			default:
				return null;
		}
		// Searches each tone's background array in order and stops at the first entry with a
		// matching id. The result is null when the part is unknown or no entry matches.
		foreach (ColorToneInfo tone in workShopValues.tone) {
			item = Array.Find<ColorInfo> (tone.background, delegate(ColorInfo x) {
				return x.id == id;
			});
			if (item != null) {
				break;
			}
		}
		if (item == null) {
			return item;	
		}

		return item;
	}

}
