/*
 * Describes a purchasable paint as a component whose id is its GameObject name. Only its purchase
 * status is stored, as JSON under a key built from the bundle identifier and that id.
 */
using UnityEngine;

[System.Serializable]
public class MaterialCustom
{
	public Material materialHigh;

	public string name {
		get {
			// An unassigned material yields an empty name.
			return materialHigh != null ? materialHigh.name + string.Empty : string.Empty;
		}
	}
}

public class ColorInfo : MonoBehaviour {
    public string id;
	public int price;
    public string type;
    public int type_index;
    public MaterialCustom material;

    public PurchaseStatus status;

    private string PlayerPrefsKey
    {
        get
        {
            return (Application.bundleIdentifier + "_ColorInfo_" + id);
        }
    }

    public void Save() {
        _ColorInfo data = new _ColorInfo();

        data.status = status;

        ManagerPlayerPrefs.instance.SetString(PlayerPrefsKey, JsonUtility.ToJson(data));
    }

    public void Load() {
        // The id is set only here, so a Save before Load uses whatever id the field already held.
        id = gameObject.name;
		Singleton<EconomyManager>.instance.workshopDAO.Load (this);

        string data = ManagerPlayerPrefs.instance.GetString(PlayerPrefsKey, string.Empty);

        if (data != string.Empty && data != "{}") {
            _ColorInfo data_loaded = new _ColorInfo();
            JsonUtility.FromJsonOverwrite(data, data_loaded);

            this.status = data_loaded.status;
        }
    }
	
	/// <summary>
	/// True only when both ids are non-null and equal; the null checks use Unity's overloaded
	/// comparison, so a destroyed component counts as null.
	/// </summary>
	public bool Equals (ColorInfo other)
	{
		return this != null && other != null && id != null && other.id != null && id == other.id;
	}
}

public class _ColorInfo
{
    public PurchaseStatus status;
}
