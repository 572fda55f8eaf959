/// <summary>
/// A serializable trunk record holding an id, a time and a size, all set through the constructor.
/// </summary>
[System.Serializable]
public class CarTrunk
{
    public CarTrunk ( int id, float time, int size )
    {
        this.id = id;
        this.time = time;
        this.size = size;
    }

    #region Atributos
    public int id;
    public float time; 
    public int size;
    #endregion
}
