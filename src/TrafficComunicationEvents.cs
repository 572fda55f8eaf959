using System;
using UnityEngine;

// Announces the object that holds the traffic cars once it is created.
public static class TrafficComunicationEvents
{
	public static event Action<GameObject> OnTrafficContainerCreated;

	public static void LaunchTrafficContainerCreated(GameObject container)
	{
		if (OnTrafficContainerCreated != null)
			OnTrafficContainerCreated(container);
	}
}
