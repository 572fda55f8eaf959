/// <summary>
/// The paintable parts of a car.
/// </summary>
public enum CarPart
{
    Body,
    WindScreen,
    WheelCover
}
