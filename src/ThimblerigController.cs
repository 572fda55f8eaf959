/*
 * Holds a prize set and hands out prizes without repeats: each ElegirPremio call draws from the
 * remaining copy and removes the drawn prize. Once all are used it returns null, and Initialice
 * refills the pool.
 */
using UnityEngine;
using Core.Managers;
using Balance;
using System.Collections.Generic;

public class ThimblerigController : MonoBehaviour 
{
	public System.Collections.Generic.List<RoulettePrize> premiosAux = new System.Collections.Generic.List<RoulettePrize>();
	public RoulettePrize[] premios;
	private int selectItem;


	public void Initialice(RoulettePrize[] premios)
	{
		premiosAux.Clear ();
		premiosAux.AddRange (premios);
		this.premios = premios;
	}

	public RoulettePrize ElegirPremio ()
	{
		RoulettePrize premio = null;
		if (premiosAux.Count > 0) {
			selectItem = GetPrize ();
			premio = premiosAux [selectItem];
			premiosAux.RemoveAt (selectItem);
		}
		return premio;
	}
	
	private int GetPrize ()
	{
		float [] weights = new float [premiosAux.Count];
		for (int i = 0; i < premiosAux.Count; i++) {
			// Equal weights make every remaining prize equally likely.
			weights [i] = 100.0f;
		}
		return VelriTro.RandomByFrecuency (weights);
	}
}
