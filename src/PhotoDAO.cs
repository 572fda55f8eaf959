/*
 * Reads the first foto row and exposes reset_photo_minutes as a float.
 */
using System;
using UnityEngine;

[Serializable]
public class PhotoDAO : GenericDAO
{
	[SerializeField]
	private PhotoBO dataBO;

	public PhotoDAO(EconomyBO economyData) : base(economyData)
	{
		dataBO = economyData.foto[0];
	}

	public float GetTimeBetweentItems()
	{
		return dataBO.reset_photo_minutes;
	}
}
