// Gain of a bundle: the current bundle of ManagerBundle.
[System.Serializable]
public class BillingGainBundle : BillingGain
{
	public string bundleId;

	public BillingGainBundle(string bundleId)
	{
		this.bundleId = bundleId;
	}

	public override void Give()
	{
		Singleton<ManagerBundle>.instance.GiveCurrentBundle();
	}
}
