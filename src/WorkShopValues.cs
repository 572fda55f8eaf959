/*
 * Serializable list of color tones for one CarPart; the constructor sets only the part.
 */
using UnityEngine;

[System.Serializable]
public class WorkShopValues
{
    public CarPart type;

    public ColorToneInfo[] tone;


    public WorkShopValues(CarPart type)
    {
        this.type = type;
    }
}
