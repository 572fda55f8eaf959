/*
 * Turns car economy rows into game objects: purchase prices, trunk data per upgrade step, upgrade
 * cost per level, upgrade level count, rank range and the badge-to-currency factor. Rows are
 * matched by car id, and trunk and upgrade rows are also matched on step_upgrade equal to the
 * requested level. The single-argument overloads pass the car's current progress level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class CarDAO : GenericDAO {

	[SerializeField]
	private CarPricesBO[] carPricesBO;
	[SerializeField]
	private TrunkBO[] trunkBO;
	[SerializeField]
	private TrunkStartTimerBO[] trunkStartTimerBO;
	[SerializeField]
	private UpgradesBO[] upgradesBO;
	[SerializeField]
	private InsigniasFactorBO insigniasFactorBO;

	public CarDAO (EconomyBO economyData) : base (economyData) {
		carPricesBO 			= economyData.car_prices;
		trunkBO 				= economyData.maletero;
		trunkStartTimerBO 	= economyData.maletero_start_timer;
		upgradesBO 			= economyData.upgrades;
		insigniasFactorBO 	= economyData.insignias_sc[0];
	}

	/// <summary>
	/// Builds zero, one or two prices: sc_price as HARD_CURRENCY, and blueprint_quantity with
	/// blueprint_id cast to CurrencyType. A missing car or zero amounts give an empty array.
	/// </summary>
	public Price[] GetPricesById(int carId){
		List<Price> prices 	= new List<Price> ();
		CarPricesBO carPrices = Array.Find(carPricesBO, x => x.car_id == carId);

		if(carPrices != null && carPrices.sc_price > 0)
			prices.Add(new Price(carPrices.sc_price, CurrencyType.HARD_CURRENCY));
		if(carPrices != null && carPrices.blueprint_quantity > 0)
			prices.Add(new Price(carPrices.blueprint_quantity, (CurrencyType)carPrices.blueprint_id));

		return prices.ToArray();
	}

	public CarTrunk GetTrunkByCar (CarInfo carInfo) {
		return GetTrunkByCar (carInfo, carInfo.carProgress.level);
	}

	/// <summary>
	/// A row matching both the car id and the level must exist, because its fields are read without
	/// a null check.
	/// </summary>
	public CarTrunk GetTrunkByCar (CarInfo carInfo, int level) {
		TrunkBO trunkCar 	= Array.Find(trunkBO, x => x.car_id == carInfo.ID && x.step_upgrade == level);
		return new CarTrunk (trunkCar.car_id, trunkCar.timer, trunkCar.capacidad_sc);
	}

	public CarProgress GetProgressByCar (CarInfo carInfo) {
		return  GetProgressByCarAnLevel(carInfo, carInfo.carProgress.level);
	}

	/// <summary>
	/// Applies the same price rule as GetPricesById to the upgrade row for this level. A matching
	/// row is required here as well.
	/// </summary>
	public CarProgress GetProgressByCarAnLevel (CarInfo carInfo, int level) {
		
		UpgradesBO upgradeCar 	= Array.Find(upgradesBO, x => x.car_id == carInfo.ID && x.step_upgrade == level);
		List<Price> prices 	= new List<Price> ();

		if(upgradeCar.sc_price > 0)
			prices.Add(new Price(upgradeCar.sc_price, CurrencyType.HARD_CURRENCY));
		if(upgradeCar.blueprint_quantity > 0)
			prices.Add(new Price(upgradeCar.blueprint_quantity, (CurrencyType)upgradeCar.blueprint_id));

		return  new CarProgress (upgradeCar.step_upgrade, prices.ToArray());
	}

	/// <summary>
	/// Counts the upgrade rows listed for the car, which is the number of step_upgrade entries it
	/// has.
	/// </summary>
	public int GetProgressLimitLevel (CarInfo carInfo) {

		return Array.FindAll(upgradesBO, x => x.car_id == carInfo.ID).Length ;

	}

	/// <summary>
	/// Returns {rank_min, rank_max}, or {0,0} when the car has no price row.
	/// </summary>
	public int[] GetRanks (int carId) {
		CarPricesBO carPrices = Array.Find(carPricesBO, x => x.car_id == carId);

		if (carPrices == null)
			return new int[2] {0,0};
		else 	
			return new int[2] {carPrices.rank_min, carPrices.rank_max};
	}

	/// <summary>
	/// Integer division truncates: sc 250 with insignia 100 gives 2. insignia must be nonzero.
	/// </summary>
	public int GetConversionFactorBadgesSC () {

		return insigniasFactorBO.sc / insigniasFactorBO.insignia;

	}

}
