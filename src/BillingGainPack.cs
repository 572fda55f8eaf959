// Gain of a currency pack: an amount of one currency.
[System.Serializable]
public class BillingGainPack : BillingGain
{
	public Price gain;

	public BillingGainPack(Price gain)
	{
		this.gain = gain;
	}

	public override void Give()
	{
		Singleton<ManagerBilling>.instance.Give(gain);
	}
}
