using UnityEngine;

public class VelriTro : MonoBehaviour
{
	/// <summary>
	/// Pick a random item based on a series of item weights (odds)
	/// </summary>
	public static int RandomByFrecuency (int[] probs) 
	{
		float[] probsReal = new float[probs.Length];
		
		for (int i = 0, length = probs.Length; i < length; i++) 
		{
			probsReal[i] = probs[i];
		}
		
		return RandomByFrecuency(probsReal);
	}

	public static int RandomByFrecuency (float[] probs) 
	{
		float total = 0;
		
		foreach (float elem in probs) 
		{
			total += elem;
		}
		
		// For example, weights {1, 3} give a total of 4, so index 1 is picked when the point lies
		// in [1, 4), which is 75% of the time.
		float randomPoint = Random.value * total;
		
		for (int i = 0; i< probs.Length; i++) 
		{
			// Zero-weight items are never chosen, because the point can never be less than zero.
			if (randomPoint < probs[i]) 
			{
				return i;
			}
			else 
			{
				randomPoint -= probs[i];
			}
		}
		
		// This covers the case where Random.value is 1, and also an all-zero total.
		return probs.Length -1;
	}
	
	/// <summary>
	/// Pick a random item from int between range as normal
	/// </summary>
	public static int Range(int min, int max)
	{
		// For integers, the max is exclusive.
		return Random.Range(min, max);
	}
	
	/// <summary>
	/// Pick a random item from float between range as normal
	/// </summary>
	public static float Range(float min, float max)
	{
		// For floats, the max is inclusive.
		return Random.Range(min, max);
	}
}
