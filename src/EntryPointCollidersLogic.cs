/*
 * Forwards trigger entry and exit to its entry point, ignoring repeated entries until an exit
 * resets the flag.
 */
using UnityEngine;

public class EntryPointCollidersLogic : MonoBehaviour
{
    public EntryPointBehaviour entry;

    private bool enterFlag = true;

    void OnTriggerEnter(Collider other)
    {
        if (enterFlag)
        {
            entry.PlayerEnters();
            enterFlag = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        entry.PlayerExits();
        enterFlag = true;
    }

}
