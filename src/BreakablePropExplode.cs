/*
 * Plays a one-shot break effect. The first trigger contact hides the body, disables the collider,
 * launches non-looping particles whose start speed grows with the car's current speed, and can
 * play a reward sound. With respawn on, a once-per-second check calls ResetProp when the car is
 * more than 60 units away. ResetProp restores the body and collider, resets an attached trap floor
 * and the sound, and also runs when the object is enabled again after exploding.
 */
using UnityEngine;
using System.Collections;


public class BreakablePropExplode : MonoBehaviour
{

    public const float THRESHOLD_DISTANCE = 60f;

    Collider myCollider;
    public GameObject body;
    public ParticleVisualsSetting[] particles;

    public float maxCollisionSpeed = 20f;
    [Header("ANIMATION SETTINGS")]
    public float minimunMaxParticleVelocity = 4f;
    public float maximumMaxParticleVelocity = 15f;
    public bool changeParticleColor = true;


    bool Exploded = false;

    [SerializeField]
    Collider forcedCollider;

    [Header("RESPAWN OPTIONS")]
    public bool respawn = false;

    [Header("EMITER REPOSITION OPTIONS")]
    public Transform particleSystemParent;
    public bool reposition_active = false;
    public bool reposition_rotation_active = false;

    [Header("AUDIO SETTINGS")]
    public SoundBreakableProp soundBreakableProp;
    public bool emitRewardSound = false;
    public AudioClip rewardClip;
    public AudioSource rewardAudioSource;
    public float rewardVolume = 1f;
    public float rewardPitch = 1f;
    public float rewardDelay = 0f;

    [Header("OPTIONAL - RESPAWN OPTIONS FOR TRAP")]
    public bool its_A_Trap = false;
    public BreakableFloorLogic trapLogic;

    bool checkDistanceCoroutineRunning;
    Transform carTransform;

    void Awake()
    {
        if (forcedCollider != null)
        {
            myCollider = forcedCollider;
        }
        else
        {
            myCollider = GetComponent<Collider>();
        }

        if (myCollider == null)
        {
            Logger.LogError("BreakableProp-Explode no tiene collider - RedAlert", Color.red, gameObject);
        }

        carTransform = ManagerCarLoader.instance.selectedCarTransform;
        if (!carTransform)
        {
            ManagerCarLoader.OnCarInstantiated += OnCarInstantiated;
        }
    }

    /// <summary>
    /// An exploded prop that is disabled and enabled again comes back whole.
    /// </summary>
    void OnEnable()
    {
        if (Exploded)
        {
            ResetProp();
        }
    }
    protected virtual void OnTriggerEnter(Collider other)
    {

        // Moves the emitter to the entering object's x and y while keeping the emitter's own z.
        if (reposition_active)
        {
            Vector3 parent_pos = other.transform.position;
            Vector3 particle_pos = new Vector3(parent_pos.x, parent_pos.y, particleSystemParent.position.z);
            particleSystemParent.position = particle_pos;
        }

        if (reposition_rotation_active)
        {
            // Points the emitter along the entering object's forward direction.
            particleSystemParent.rotation = Quaternion.LookRotation(other.transform.forward);
        }

        // Exploded blocks repeat effects until ResetProp clears it. The emitter repositioning
        // above still runs on every contact.
        if (!Exploded)
        {
            PlayExplosionEffect();
        }
        Exploded = true;
    }

    public void PlayExplosionEffect()
    {
        if (changeParticleColor)
        {
            ChangeColor();
        }

		float carVelocity = Singleton<ManagerCarLoader>.instance.selectedCarInfo.currentCarStatus.GetCurrentVelocity();

		// Example: with maxCollisionSpeed 20 and a car speed of 10 this gives 0.5, so the start
		// speed is Lerp(4, 15, 0.5) = 9.5. Speeds of 20 or more clamp to 15, and speeds of 0 or
		// less give 4.
		float velocityLerpVar = Mathf.InverseLerp(0, maxCollisionSpeed, carVelocity);

        float maxParticleVelocity = Mathf.Lerp(minimunMaxParticleVelocity, maximumMaxParticleVelocity, velocityLerpVar);

        if (body)
        {
            body.gameObject.SetActive(false);
        }
        if (myCollider)
        {
            myCollider.enabled = false;
        }

        foreach (var p in particles)
        {
            p.particleSystem.startSpeed = maxParticleVelocity;
            p.particleSystem.loop = false;
            p.particleSystem.Play();
        }

        if (emitRewardSound)
        {
            rewardAudioSource.clip = rewardClip;
            rewardAudioSource.loop = false;
            rewardAudioSource.volume = rewardVolume;
            rewardAudioSource.pitch = rewardPitch;
            rewardAudioSource.PlayDelayed(rewardDelay);

        }

        // The floor trap and ScoreBreakableProp call this method directly, which does not set
        // Exploded. The distance check starts on every call while respawn is on.
        if (respawn)
        {
            StartCoroutine(CheckCarDistance());
        }
    }

    public void ResetProp()
    {
        if (body)
        {
            body.gameObject.SetActive(true);
        }
        if (myCollider)
        {
            myCollider.enabled = true;
        }

        if (its_A_Trap && trapLogic)
        {
            trapLogic.ResetBreakableFloorEffect();
        }
        if (soundBreakableProp)
        {
            soundBreakableProp.Reset();
        }

        Exploded = false;
    }

    /// <summary>
    /// Each particle system's renderer material gets its _Tint colour from that system's settings
    /// entry.
    /// </summary>
    public void ChangeColor()
    {
        foreach (var p in particles)
        {
            ParticleSystemRenderer r = p.particleSystem.GetComponent<ParticleSystemRenderer>();
            r.material.SetColor("_Tint", p.particleColor);
        }
    }

    IEnumerator CheckCarDistance()
    {

        checkDistanceCoroutineRunning = true;

        while (true)
        {
            // carTransform comes from Awake or OnCarInstantiated. After one ResetProp,
            // StopAllCoroutines ends this loop and any other coroutine on the component.
            if (Vector3.Distance(transform.position, carTransform.position) > THRESHOLD_DISTANCE)
            {
                ResetProp();
                StopAllCoroutines();
                checkDistanceCoroutineRunning = false;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    void OnCarInstantiated(Transform car)
    {
        carTransform = car.transform;
        ManagerCarLoader.OnCarInstantiated -= OnCarInstantiated;
    }
}
