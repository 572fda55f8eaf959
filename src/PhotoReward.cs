/// <summary>
/// Gives its currency Price through ManagerBilling, only when the amount is above zero.
/// </summary>
[System.Serializable]
public class PhotoReward : DRATAVIOReward {
	
	public Price currency = new Price(0, CurrencyType.HARD_CURRENCY);
	
	public override void GiveReward () {
		if (this.currency.amount > 0) Singleton<ManagerBilling>.instance.Give(this.currency);
	}
}
