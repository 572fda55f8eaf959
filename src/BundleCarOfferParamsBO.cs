/// <summary>
/// Serializable row of bundle_offer_parameters, holding a cooldown range and an offer time.
/// </summary>
[System.Serializable]
public class BundleCarOfferParamsBO {
	public int cooldown_min;
	public int cooldown_max;
	public int offer_time;
}
