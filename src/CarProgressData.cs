/// <summary>
/// The saved form of a car's upgrade level.
/// </summary>
[System.Serializable]
public class CarProgressData
{
    public int level;
}
