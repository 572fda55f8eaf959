// What a store item gives once paid.
[System.Serializable]
public abstract class BillingGain
{
	public abstract void Give();
}
