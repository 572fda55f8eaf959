// Stand-in for the traffic system package (TS* components): plain components holding their values and the AI's events; no traffic is driven or spawned.
using System;
using UnityEngine;

public class TSTrafficAI : MonoBehaviour
{
    public delegate void UpdateAIHandler(float steering, float brake, float throttle, float speed, bool isUpSideDown, bool playerDetected);
    public delegate void CarSpeedHandler(out float speed);

    public event Action<bool> OnTurnLeft, OnTurnRight;
    public event UpdateAIHandler OnUpdateAI;
    public event CarSpeedHandler UpdateCarSpeed;
}

public class TSTrafficSpawner : MonoBehaviour
{
    public Vector3 unusedCarsPosition;
    public int amount, totalAmountOfCars;
    public float despawnDistance;
}

public class TSNavigation : MonoBehaviour { }
