/// <summary>
/// The swappable visual parts of a car.
/// </summary>
public enum CarPartType
{
    Hood,
    Rims
}
