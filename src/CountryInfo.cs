using UnityEngine;
using System.Collections.Generic;


public class CountryInfo 
{
	public string country_code;
	/// <summary>
	/// Each instance builds its own list in the constructor.
	/// </summary>
	private List<string> EUcountries = new List<string>();

	public CountryInfo()
	{
		LoadEUCountries();
	}

	/// <summary>
	/// The match is exact and case-sensitive: "at" or "AT " returns false, and so does a null code.
	/// </summary>
	public bool IsEU()
	{
		return EUcountries.Contains(country_code);
	}

	/// <summary>
	/// Codes must be upper-case two-letter ISO 3166-1 values so the exact match in IsEU can find
	/// them.
	/// </summary>
	private void LoadEUCountries()
	{
		// from https://en.wikipedia.org/wiki/European_Union = 2-letter ISO 3166-1(http://en.wikipedia.org/wiki/ISO_3166-1)
		EUcountries.Add("AT"); //austria
		EUcountries.Add("BE"); //belgium
		EUcountries.Add("BG"); //bulgaria
		EUcountries.Add("HR"); //croatia
		EUcountries.Add("CY"); //cyprus
		EUcountries.Add("CZ"); //czech republic
		EUcountries.Add("DK"); //denmark
		EUcountries.Add("EE"); // estonia
		EUcountries.Add("FI"); //finland
		EUcountries.Add("FR"); //france
		EUcountries.Add("GF"); //french guiana
		EUcountries.Add("PF"); //french polynesia
		EUcountries.Add("TF"); //french southern and antarctic lands
		EUcountries.Add("DE"); //germany

		EUcountries.Add("GR"); //greece

		EUcountries.Add("HU"); //hungary
		EUcountries.Add("IE"); //ireland

		EUcountries.Add("IT"); //italy

		EUcountries.Add("LV"); //latvia
		EUcountries.Add("LT"); //lithuania
		EUcountries.Add("LU"); //luxembourg
		EUcountries.Add("MT"); //malta
		EUcountries.Add("NL"); //netherlands
		EUcountries.Add("PL"); //poland
		EUcountries.Add("PT"); //portugal

		EUcountries.Add("RO"); //romania

		EUcountries.Add("SK"); //slovakia

		EUcountries.Add("SI"); //slovenia

		EUcountries.Add("SE"); //sweden

		EUcountries.Add("ES"); //spain
		EUcountries.Add("GB"); //united kingdom
	}

}
