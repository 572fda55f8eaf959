using System;

// Score value and mission kind of a breakable prop, set in the inspector on ScoreBreakableProp.
[Serializable]
public class BreakablePropValue
{
    public float value;
    public MissionBreakableType breakablePropType;
}
