/*
 * Base type for rewards; each subclass grants its own reward in GiveReward.
 */
using UnityEngine;

	public abstract class DRATAVIOReward {

		public abstract void GiveReward ();
	}
