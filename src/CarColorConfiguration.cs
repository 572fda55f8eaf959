/*
 * Persists a car's chosen body, window and rim colors as a JSON record of color ids, keyed by car
 * id, and resolves them back into color objects. LoadColors must run first: it sets carID, which
 * the storage key uses. It then fills colorInfo from defaultColors, replacing each slot whose
 * stored id is non-empty with the workshop's material for that id and part. SaveColors writes, for
 * each slot, the chosen color's id, or the default's id when no color is chosen.
 */
using UnityEngine;

[System.Serializable]
public class _CarColorConfiguration {
    public string bodyColor;
    public string windowColor;
    public string rimColor;
}

public class CarColorConfiguration : MonoBehaviour {

    public int carID;

	public _CarColorConfiguration data;
	public CarColorsInfo defaultColors;

	public CarColorsInfo colorInfo;

    private string PlayerPrefsKey {
        get {
            // Car id 3 gives the key "ColorsCar_3".
            return "ColorsCar_" + carID;
        }
    }

    public void LoadColors(CarInfo ci) {
        carID = ci.ID;
        _CarColorConfiguration data_loaded = new _CarColorConfiguration();
        CarColorsInfo colorInfoLoaded = new CarColorsInfo(defaultColors.bodyColor, defaultColors.windowColor, defaultColors.rimColor);

        // This local string shadows the data field for the rest of the method.
        string data = ManagerPlayerPrefs.instance.GetString(PlayerPrefsKey, string.Empty);

        // An empty or "{}" record leaves every slot at its default.
        if (data != string.Empty && data != "{}")
        {
            JsonUtility.FromJsonOverwrite(data, data_loaded);

            if (data_loaded.bodyColor != null && data_loaded.bodyColor.Length > 0) colorInfoLoaded.bodyColor = ManagerWorkshop.instance.GetMaterialById(data_loaded.bodyColor, CarPart.Body);
            else colorInfoLoaded.bodyColor = defaultColors.bodyColor;
            
            if (data_loaded.windowColor != null && data_loaded.windowColor.Length > 0) colorInfoLoaded.windowColor = ManagerWorkshop.instance.GetMaterialById(data_loaded.windowColor, CarPart.WindScreen);
            else colorInfoLoaded.windowColor = defaultColors.windowColor;
            
            if (data_loaded.rimColor != null && data_loaded.rimColor.Length > 0) colorInfoLoaded.rimColor = ManagerWorkshop.instance.GetMaterialById(data_loaded.rimColor, CarPart.WheelCover);
            else colorInfoLoaded.rimColor = defaultColors.rimColor;
        }

		colorInfo = colorInfoLoaded;

    }

    public void SaveColors() {
		if(colorInfo == null)
		{
			Debug.LogError("[CarColorConfiguration] COLORINFO ES NULO");
			return;
		}

		// A slot passes when either the chosen or the default color exists; a slot with neither
		// aborts the save before anything is written.
		if(colorInfo.bodyColor == null && defaultColors.bodyColor == null)
		{
			Debug.LogError("[CarColorConfiguration] COLORINFO bodyColor ES NULO");
				return;
		}

		if(colorInfo.windowColor == null && defaultColors.windowColor == null)
		{
			Debug.LogError("[CarColorConfiguration] COLORINFO windowColor ES NULO");
			return;
		}

		if(colorInfo.rimColor == null && defaultColors.rimColor == null)
		{
			Debug.LogError("[CarColorConfiguration] COLORINFO rimColor ES NULO");
			return;
		}

		data.bodyColor = colorInfo.bodyColor != null ? colorInfo.bodyColor.id : defaultColors.bodyColor.id;
		data.windowColor = colorInfo.windowColor != null ? colorInfo.windowColor.id : defaultColors.windowColor.id;
		data.rimColor = colorInfo.rimColor != null ? colorInfo.rimColor.id : defaultColors.rimColor.id;

		ManagerPlayerPrefs.instance.SetString(PlayerPrefsKey, JsonUtility.ToJson(data));
    }

	
}

[System.Serializable]
public class CarColorsInfo {

	public ColorInfo bodyColor;
	public ColorInfo windowColor;
	public ColorInfo rimColor;

	public CarColorsInfo(ColorInfo bodyColor, ColorInfo windowColor, ColorInfo rimColor){
		this.bodyColor = bodyColor;
		this.windowColor = windowColor;
		this.rimColor = rimColor;
	}
		
}
