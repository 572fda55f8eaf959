/*
 * Serializable containers for hood and rim placement points, the part objects, the saved part ids,
 * and a component describing one purchasable visual part.
 */
using UnityEngine;

[System.Serializable]
public class VisualPartsPositions
{
    public Transform hoodPosition;
    public Transform[] rimPositions;
}

[System.Serializable]
public class CarVisualParts
{
    public GameObject hood;
    public GameObject Rims;
}

[System.Serializable]
public class CarVisualsPlayerPrefs
{
    /// <summary>
    /// Both ids start at 1 when nothing overwrites them.
    /// </summary>
    public int hoodID = 1;
    public int rimID = 1;
}

[System.Serializable]
public class CarVisualPartInfo : MonoBehaviour
{
    public CarPartType carParType;
    public int ID;
    public float price;
    public string name;
    public string description;
    public Vector3 relativePosition;
}
