/*
 * Data classes shaped to receive exchange-rate data: a date string and one float per currency
 * code.
 */
using UnityEngine;
using System;

[Serializable]
public class MoneyData {
	public string date;
	public RatesData rates;
}

/// <summary>
/// Each field name must match its currency key for the serializer to fill it; rates absent from the
/// input stay 0.
/// </summary>
[Serializable]
public class RatesData {
	public float AUD;
	public float BGN;
	public float BRL;
	public float CAD;
	public float CHF;
	public float CNY;
	public float CZK;
	public float DKK;
	public float GBP;
	public float HKD;
	public float HRK;
	public float HUF;
	public float IDR;
	public float ILS;
	public float INR;
	public float JPY;
	public float KRW;
	public float MXN;
	public float MYR;
	public float NOK;
	public float NZD;
	public float PHP;
	public float PLN;
	public float RON;
	public float RUB;
	public float SEK;
	public float SGD;
	public float THB;
	public float TRY;
	public float ZAR;
	public float EUR;
}
