using UnityEngine;

// A point of interest on the map: its id, its place on the map, and where and how the car appears when travelling to it.
[System.Serializable]
public class POIInfo
{
	public string id;
	public Vector3 position;
	public Vector3 spawnPoint;
	public Quaternion rotation = Quaternion.identity;
}
