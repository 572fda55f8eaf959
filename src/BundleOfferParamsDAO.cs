/*
 * Reads the first bundle_offer_parameters row for the offer duration and the cooldown bounds.
 */
using UnityEngine;


[System.Serializable]
public class BundleOfferParamsDAO: GenericDAO
{
	[SerializeField]
	private BundleCarOfferParamsBO[] dataBO;

	public BundleOfferParamsDAO (EconomyBO economyData): base(economyData)
	{
		dataBO = economyData.bundle_offer_parameters;
	}

	private float GetCoolDownMin ()
	{
		return dataBO [0].cooldown_min;
	}

	private float GetCoolDownMax ()
	{
		return dataBO [0].cooldown_max;
	}

	public float GetOfferTime ()
	{
		return dataBO [0].offer_time;
	}

	/// <summary>
	/// Passes cooldown_min and cooldown_max to VelriTro.Range and returns its result. A new value
	/// comes back on each call.
	/// </summary>
	public float GetRandomTime ()
	{
		return VelriTro.Range(GetCoolDownMin (), GetCoolDownMax ());
	}
}
