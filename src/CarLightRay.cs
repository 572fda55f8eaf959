/*
 * Shades the selected car's body according to whether it is in shadow from the scene's directional
 * light. Each frame LaunchRay casts a ray from rayOrigin toward the light. A hit on layerMask
 * within rayDistance asks for darkening, and a miss asks for lightening. DarkenCar and LightCar
 * then step a shared interpolationParam, lerp between onLightValue and onShadowValue, and push the
 * result through CarStatus.SetLightAtributte at a rate that grows with the car's speed. Start must
 * run before Update, because the light and the car status both come from singletons there.
 */
using UnityEngine;

public class CarLightRay : MonoBehaviour
{
    public enum CarLightState
    {
        shadow,
        light
    }

    public Transform rayOrigin;
    public float rayDistance;
    public LayerMask layerMask;

    [Header ( "LightValues" )]
    public float onShadowValue = 1.0f;
    public float onLightValue = 0.5f;

    private Transform light;

    private CarStatus carstatus;
    bool darkenCar = false;
    bool lightCar = false;
    /// <summary>
    /// Both transitions share this value. Either transition resets it to 0 when it reaches its
    /// target, so the next transition lerps from its own start value.
    /// </summary>
    float interpolationParam = 0;
    float lightValue = 1f;

    bool underLampLight = false;

    private float speedInterpolation = 3;
    public float speedInterpolationMin = 0.01f;
    public float speedInterpolationMax = 0.05f;

    private float MinSpeedMS = 0.277778f;
    private float MaxSpeedMS = 33.3333f;

    private CarLightState LightState;

    private bool hitTest = false;
    /// <summary>
    /// The CarStatus is the car selected in ManagerCarLoader, not a component on this GameObject.
    /// </summary>
    void Start ()
    {
        light = Scene2GameLogic.instance.directionalLightWorld;
        carstatus = Singleton<ManagerCarLoader>.instance.selectedCarStatus;
    }
    void OnDestroy()
    {
    }
    void Update ()
    {
        LaunchRay ();
        if ( darkenCar )
        {
            DarkenCar ( Time.deltaTime );
        }
        if ( lightCar )
        {
            LightCar ( Time.deltaTime );
        }
    }

    private void DarkenCar(float deltaTime)
    {
        float m_Speed = carstatus.GetCurrentVelocity ();
        float m_speedInterpolation = speedInterpolationMax;

        // The rate scales with speed relative to topSpeed, which CarStatus.Start writes. With
        // topSpeed 40 and speed 20 the rate is 0.5 * 0.05 = 0.025 per second, so the full lerp
        // takes 40 s. Below 0.5 the minimum rate is used, and at or above topSpeed the maximum.
        if ( m_Speed < carstatus.vehicleParentReference.topSpeed && m_Speed > 0.5f )
        {
            m_speedInterpolation = Mathf.Abs(m_Speed / carstatus.vehicleParentReference.topSpeed) * speedInterpolationMax;
        }
        else if ( m_Speed < 0.5f )
        {
            m_speedInterpolation = speedInterpolationMin;
        }

        // Mathf.Lerp clamps its parameter, so once interpolationParam passes 1 the value stays at
        // onShadowValue and the completion check below succeeds.
        lightValue = Mathf.Lerp ( onLightValue, onShadowValue, interpolationParam );
        carstatus.SetLightAtributte ( lightValue );
        interpolationParam += Time.deltaTime * m_speedInterpolation;

        if (lightValue >= onShadowValue)
        {

            interpolationParam = 0;
            darkenCar = false;
            lightCar = false;
            LightState = CarLightState.light;
            if ( underLampLight )
            {
                underLampLight = false;
            }
        }
    }

    private void LightCar(float deltaTime)
    {
        float m_Speed = carstatus.GetCurrentVelocity ();
        float m_speedInterpolation = speedInterpolationMax;

        if ( m_Speed < carstatus.vehicleParentReference.topSpeed && m_Speed > 0.5f )
        {
            m_speedInterpolation = ((m_Speed / carstatus.vehicleParentReference.topSpeed) * speedInterpolationMax);
        }
        else if (m_Speed < 0.5f)
        {
            m_speedInterpolation = speedInterpolationMin;
        }

        lightValue = Mathf.Lerp ( onShadowValue, onLightValue, interpolationParam );
        carstatus.SetLightAtributte ( lightValue );
        interpolationParam += deltaTime * m_speedInterpolation;

        if (lightValue <= onLightValue)
        {
            interpolationParam = 0;
            darkenCar = false;
            lightCar = false;
            LightState = CarLightState.light;
            if ( underLampLight )
            {
                underLampLight = false;
            }
        }
    }

    void LaunchRay ()
    {
        RaycastHit hit;
        // The negated forward vector points from the car toward the light, so any layerMask
        // collider between them means the car is shaded.
        Ray ray = new Ray ( rayOrigin.transform.position, -light.transform.forward);
        Debug.DrawRay ( ray.origin, -light.transform.forward * rayDistance, Color.blue );

		hitTest = Physics.Raycast(ray, out hit, rayDistance, layerMask);
		   
        if (hitTest)
		{
            if (lightValue < onShadowValue)
            {
                darkenCar = true;
            }
        }
        else
        {
                if (lightValue > onLightValue)
                {
                    lightCar = true;
                }
        }
    }
}
