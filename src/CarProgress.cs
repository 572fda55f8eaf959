/// <summary>
/// One upgrade step of a car: its level and the prices of going on from it.
/// </summary>
[System.Serializable]
public class CarProgress
{
    public int level;
    public Price[] prices;

    public CarProgress ( int level, Price[] prices )
    {
        this.level = level;
        this.prices = prices;
    }
}
