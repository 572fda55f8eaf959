using UnityEngine;

// Spins its object by speed degrees per second on each axis while enabled (OptimiceTweeners turns it off when unseen).
public class rotation : MonoBehaviour
{
    public Vector3 speed = new Vector3(0f, 90f, 0f);

    void Update()
    {
        transform.Rotate(speed * Time.deltaTime);
    }
}
