using UnityEngine;

// Break sound of a prop: the first hit by the player's car plays one of its clips through the car's CarStatus; Reset re-arms it when the prop is rebuilt.
public class SoundBreakableProp : MonoBehaviour
{
    public AudioClip[] clips;
    public float volume = 1f;
    public float minPitch = 0.9f;
    public float maxPitch = 1.1f;

    private bool played;

    void OnTriggerEnter(Collider other)
    {
        CarStatus car = Singleton<ManagerCarLoader>.instance.selectedCarStatus;
        if (played || clips.Length == 0 || car == null || other.attachedRigidbody != car.carRigidbody)
        {
            return;
        }
        played = true;
        car.PlayBreakableOjbectSound(clips[Random.Range(0, clips.Length)], volume, Random.Range(minPitch, maxPitch));
    }

    public void Reset()
    {
        played = false;
    }
}
