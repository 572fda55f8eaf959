/*
 * Lazily finds a scene object of type T with FindObjectOfType and caches it, searching again
 * whenever the cached reference is null.
 */
using UnityEngine;

/// <summary>
/// Generic Singleton class
/// </summary>
public class DRATAVIOSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;
	
	public static T instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType<T>();
			}
			
			return _instance;
		}
	}	
}
