/// <summary>
/// Holds the currency type passed to the constructor in a public field.
/// </summary>
public class BluePrint{

	public CurrencyType currencyType;

	public BluePrint(CurrencyType currencyType){
		this.currencyType = currencyType;
	}
}
