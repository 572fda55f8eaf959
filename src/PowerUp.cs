/*
 * Name and sprite pair that RoulettePowerUp copies into its prize fields.
 */
using UnityEngine;
using System;

[Serializable]
public class PowerUp{
	
	public string name;
	public string sprite;

}
