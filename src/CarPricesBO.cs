/// <summary>
/// One car_prices row: the unlock prices and rank range of a car.
/// </summary>
[System.Serializable]
public class CarPricesBO {
	public int car_id;
	public int sc_price;
	public int blueprint_id;
	public int blueprint_quantity;
	public int rank_min;
	public int rank_max;
}
