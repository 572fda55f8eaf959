/// <summary>
/// A Singleton subclass with no members beyond an empty public constructor.
/// </summary>
public class ManagerCarTrials : Singleton<ManagerCarTrials>
{
    public ManagerCarTrials () { }
}
