/*
 * Caches references to the navigation, traffic AI, input, collision-detection and Rigidbody
 * components found on the same GameObject, looking each up once in Start.
 */
using UnityEngine;

public class TrafficCarDisableComponentsChronos : MonoBehaviour
{
    private TSNavigation tsNavigation;
    private TSTrafficAI tsTrafficAI;
    private DRATAVIOInputGetTrafficAILow dratavioInputGetTraffic;
    private TrafficCarCollisionDetection trafficCarCollisionDetection;
    private Rigidbody _rigidBody;

    // Use this for initialization
    void Start()
    {
        // GetComponent returns null for any component that is absent, leaving that field null.
        tsNavigation = GetComponent<TSNavigation>();
        tsTrafficAI = GetComponent<TSTrafficAI>();
        dratavioInputGetTraffic = GetComponent<DRATAVIOInputGetTrafficAILow>();
        trafficCarCollisionDetection = GetComponent<TrafficCarCollisionDetection>();
        _rigidBody = GetComponent<Rigidbody>(); 
    }
}
