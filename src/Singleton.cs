/*
 * Gives locked, lazy access to the single scene component of type T. It finds an existing object
 * and never creates one, so instance is null when none is in the scene.
 */
using System;
using UnityEngine;
 
public class Singleton<T> : MonoBehaviour where T: MonoBehaviour

{	
	static T _instance;
	static object _lock = new object();
	
	private static bool applicationIsQuitting = false;

	public static T instance
	{
		get
		{
			// The flag is static per closed type T and is set by OnDestroy. After that, lookups
			// during play always return null.
			if (applicationIsQuitting && Application.isPlaying)
			{
				Debug.LogWarning("<color=green>[Singleton]</color> Instance '" + typeof(T) +
					@"' already destroyed on application quit.
                        Won't create again - returning null.");
				return null;
			}

			lock(_lock)
			{ 
                if (_instance == null)
				{
					UnityEngine.Object[] objects = FindObjectsOfType(typeof(T));
				
					// With duplicates, the first object found is kept after an error is logged.
					// With none, _instance stays null and the search runs again on the next
					// access.
					if (objects.Length > 1)
					{
						Debug.LogError( "<color=green>[Singleton]</color> Something went really wrong  - there should never be more than 1 singleton! ["+ typeof(T) +" ]" +
							" Reopenning the scene might fix it.");
						_instance = (T)objects[0];
					}
					else if (objects.Length == 1)
					{
						_instance = (T)objects[0];
						Logger.Log("Singleton", "Using instance already created: " + _instance.gameObject.name);
					}
				}
				
				return _instance;
			}
		}
	}

	protected virtual void OnDestroy()
	{
		applicationIsQuitting = true;
	}
}
