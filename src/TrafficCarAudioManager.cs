/*
 * Turns driving values from a traffic car into sound on five separate AudioSources: a looping
 * engine, a brake sound gated by input and speed, a looping tire skid, a randomly skipped horn and
 * one-shot collision clips. Each Reproduce method touches only its own source and is called
 * repeatedly. While its trigger is off, the brake, horn and skid methods lower their volume by a
 * fixed step per call, so these fade-outs progress only as calls keep arriving. The Debug fields
 * mirror the latest brake and skid inputs.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class TrafficCarAudioManager : MonoBehaviour
{
    [Header("MOTOR AUDIO")]
    public AudioSource motorAudioSource;
    public float MinMotorPitch;
    public float MaxMotorPitch;
    public float MinMotorVolume;
    public float MaxMotorVolume;
    [Range(0f, 1f)]
    public float idleThreshold;
    public AudioClip motorAccellClip;
    public AudioClip motorIdleClip;

    [Header("BRAKE AUDIO")]
    public AudioSource brakeAudioSource;
    public float MinBrakeVolume;
    public float MaxBrakeVolume;
    [Range(0f, 1f)]
    public float brakeThreshold;
    public AudioClip brakeClip;
    public float minimumSpeedForBrakeSound = 10f;

    [Header("COLLISION AUDIO")]
    public AudioSource collisionAudioSource;
    public AudioClip[] collisionClips;
    public float minCollisionVolume;
    public float maxCollisionVolume;
    public float minCollisionMagnitude;
    public float maxCollisionMagnitude;

    [Header("WHEEL AUDIO")]
    public AudioSource wheelAudioSource;
    public AudioClip skidWheelsClip;
    public float minSlip = 1;
    public float maxSlip = 4;
    public float maxSkidVolume = 1f;
    public float minSkidPitch = 1f;
    public float maxSkidPitch = 1.2f;
    public float skidVolumeAttenuation = 0.001f;

    [Header("HORN AUIDIO")] 
    public AudioSource hornAudioSource;
    public AudioClip hornClip;
    public float hornVolume = 0.4f;
    public float hornVolumeAtenuation = 0.01f;
    public float hornPitch = 1f;

    [Header("Debug")]
    public float SkidValue;
    public float BrakeInput;
    public float BrakeVolume;
    


    /// <summary>
    /// Mathf.Lerp clamps engineOutput to 0..1 when mapping it onto pitch and volume: with pitches
    /// 0.8 and 2, output 0.5 gives pitch 1.4. Output above idleThreshold selects the accelerating
    /// clip, otherwise the idle clip.
    /// </summary>
    public void ReproduceMotorSound(float engineOutput)
    {
        motorAudioSource.loop = true;
        float newPitch = Mathf.Lerp(MinMotorPitch, MaxMotorPitch, engineOutput);
        float newVolume = Mathf.Lerp(MinMotorVolume, MaxMotorVolume, engineOutput);
        motorAudioSource.pitch = newPitch;
        motorAudioSource.volume = newVolume;

        if (engineOutput > idleThreshold)
        {
            motorAudioSource.clip = motorAccellClip;
        }
        else
        {
            motorAudioSource.clip = motorIdleClip;
        }

        // Play is called only when stopped, so repeated calls keep adjusting the loop instead of
        // restarting it.
        if (!motorAudioSource.isPlaying)
        {
            motorAudioSource.Play();
        }
    }

    public void ReproduceBrakeSound(float brakeInput, float speed)
    {
        BrakeInput = brakeInput;
        brakeAudioSource.loop = false;
        float newVolume = Mathf.Lerp(MinBrakeVolume, MaxBrakeVolume, brakeInput);
        BrakeVolume = newVolume;
        // Both conditions must hold; otherwise the volume drops by 0.1 per call, fading the clip
        // rather than stopping it.
        if (brakeInput > brakeThreshold && speed > minimumSpeedForBrakeSound)
        {
            brakeAudioSource.clip = brakeClip;
            brakeAudioSource.volume = newVolume;
            if (!brakeAudioSource.isPlaying)
            {
                brakeAudioSource.Play();
            }
        }
        else
        {
            brakeAudioSource.volume -= 0.1f;
        }
    }

    /// <summary>
    /// Does nothing unless both source and clip are assigned. When inactive, the volume falls by
    /// hornVolumeAtenuation per call.
    /// </summary>
    public void ReproduceHornSound(bool active)
    {
        if (hornAudioSource && hornClip)
        {
            hornAudioSource.loop = false;
            if (active)
            {
                if (!hornAudioSource.isPlaying)
                {
                    // The integer Random.Range excludes 2, so an idle horn starts on about half of
                    // the active calls.
                    if (Random.Range(0, 2) == 0)
                    {
                        
                        hornAudioSource.volume = hornVolume ;  
                        hornAudioSource.pitch = hornPitch ; 
                        hornAudioSource.clip = hornClip;
                        hornAudioSource.PlayOneShot(hornClip, hornVolume);
                    }
                }
            }
            else
            {
                hornAudioSource.volume = hornAudioSource.volume - hornVolumeAtenuation  ;
            }
        }
    }
    

    /// <summary>
    /// Impacts at or below minCollisionMagnitude are ignored, as is any impact while a previous
    /// clip still plays.
    /// </summary>
    public void ReproduceCollisionSound(float collisionMagnitude)
    {
        if (collisionAudioSource && collisionClips.Length > 0)
        {
            if (collisionMagnitude > minCollisionMagnitude)
            {
                if (!collisionAudioSource.isPlaying)
                {
                    // Lerp clamps this ratio: magnitude 15 with maximum 30 gives a volume halfway
                    // between min and max, and anything at or above 30 gives the max.
                    float collisionNormMagnitude = collisionMagnitude / maxCollisionMagnitude;
                    float newVolume = Mathf.Lerp(minCollisionVolume, maxCollisionVolume, collisionNormMagnitude);
                    int collisionClipIndex = Random.Range(0, collisionClips.Length);
                    collisionAudioSource.clip = collisionClips[collisionClipIndex];
                    collisionAudioSource.volume = newVolume;
                    collisionAudioSource.loop = false;
                    collisionAudioSource.Play();
                }
            }
        }
    }

    /// <summary>
    /// Slip is compared by absolute value. With minSlip 1 and maxSlip 4, slip -2.5 rescales to 0.5,
    /// giving half of maxSkidVolume and, with the default pitches, pitch 1.1.
    /// </summary>
    public void ReproduceWheelSkidSound(float wheelSlip)
    {
        SkidValue = wheelSlip;
        if (Mathf.Abs(wheelSlip) > minSlip)
        {
            // Only fills an empty source, so a clip already on it is kept.
            if (!wheelAudioSource.clip)
            {
                wheelAudioSource.clip = skidWheelsClip;
            }

            float value = Mathf.InverseLerp(minSlip, maxSlip, Mathf.Abs(wheelSlip));
            wheelAudioSource.loop = true;
            wheelAudioSource.volume = Mathf.Lerp(0, maxSkidVolume, value);
            wheelAudioSource.pitch = Mathf.Lerp(minSkidPitch, maxSkidPitch, value);
              
            if (!wheelAudioSource.isPlaying)
            {
                wheelAudioSource.Play();
            }
        }
        else 
        {
            wheelAudioSource.volume -= skidVolumeAttenuation;
            if (wheelAudioSource.volume <= 0f)
            {
                // Once faded to zero, looping is switched off so the clip ends after its current
                // pass.
                wheelAudioSource.loop = false;
            }
        } 
    }
}
