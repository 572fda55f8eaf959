/// <summary>
/// A serializable holder for two float times and two integer counts.
/// </summary>
[System.Serializable]
public class CarTrialsProgress
{
    public float CURRENT_TIME_DRIVE;
    public float CURRENT_TIME_DRIFT;
    public int CURRENT_WRENCHES;
    public int CURRENT_VISUAL_UPGRADES;
}
