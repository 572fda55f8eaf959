/*
 * Base for the DAOs, keeping each constructor's EconomyBO in a private field.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GenericDAO {

	private EconomyBO economyData;


	public GenericDAO (EconomyBO economyData) {
		this.economyData = economyData;
	}



}
