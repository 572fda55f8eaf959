// DRATAVIOStuntDetect's event: a breakable prop was hit by the player's car.
public delegate void BreakablePropHitCallBack(BreakablePropValue value);
