// Type of GasStationTrigger.OnGasStationCollected: raised with the id of the gas station the car entered.
public delegate void GasTationCollected(string id);
