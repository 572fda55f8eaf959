/*
 * Central component of a drivable car, or of a display-only copy when dummy is true. Start
 * resolves the CarInfo for carID and registers itself on it. For a non-dummy car, Start also
 * derives the top speed from the drivetrain, freezes the rigidbody until ManagerScenes reports
 * that loading has finished, and puts the exterior camera into fixed mode. Load then applies saved
 * colors, upgrade percentage and camera mode. Scene2GameLogic mode events toggle
 * challengeOnProgress, which stops camera switches from moving the traffic spawner during a
 * challenge. The remaining methods serve the dashboard, color editing, rigidbody control and
 * respawning.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

#pragma warning disable 618 

public class CarStatus : MonoBehaviour {


    [Header ( "General" )]
	public int carID;
    public CarInfo carInfo;
	public Rigidbody carRigidbody;
	public UpgradeManagerSimple upgradeManager;
	public VehicleParent vehicleParentReference;
	public CarColorApplyConfiguration carColorApplyConfiguration;
	[HideInInspector]
	public TrafficLauncher trafficLauncher;
    public AxesRepositionCarBehaviour reSpawnBehaviour;
    private bool challengeOnProgress = false;

	public DRATAVIOStuntDetect dratavioStuntDetectReference;
	public MobileInputGet mobileImputGet;

	[Header ( "Cameras" )]
	[Space ( 3 )]
    public Camera cameraReference; 

    [SerializeField]
    private Camera exteriorCamera;

    [SerializeField]
    private Camera interiorCamera;
    public CarCamera cameraMode;

    [Header ( "Outside" )]
	public GameObject exteriorCameraSystem;
    public Transform cameraPivot;
    public Transform cameraTransformFollow;
    public Transform cameraResetTransform;

    VehicleAxesCameraController axesExteriorCameraController;

    public Transform carExterior;
    public SpeedFeedback speedFeedback;
  
	[Header ( "InSide" )]
	public GameObject interiorCameraSystem;
    public Transform interiorCameraPivot;
    public Transform carInterior;
    public SpeedFeedbackInterior interiorSpeedFeedback;

    private Motor _iMotor;
    /// <summary>
    /// The motor is looked up on first access from the VehicleParent on carRigidbody's object, and
    /// looked up again on any later access while it is still null.
    /// </summary>
    public Motor iMotor
    {
        get
        {
            if ( _iMotor == null )
            {
                _iMotor = carRigidbody.transform.GetComponent<VehicleParent>().engine;
            }
            return _iMotor;
        }
    }
    [HideInInspector]
	public float OriginalCameraFOV = 60;

	[Header ( "ParticlesEffect" )]
	public RubbishParticles crashParticles;

	[Header ( "Breakable Sound" )]
	public AudioSource breakableObjectsAudioSource;

	private GasMotor gMotor;

	/// <summary>
	/// Defaults to true. The physics, camera setup and respawn paths in Start, Load,
	/// OnFinishedLoading and the respawn methods run only when it is false.
	/// </summary>
	[Space ( 1 )]
	public bool dummy = true;
	private float maxVehicleSpeed;
	private Vector3 auxRotation;

	/// <summary>
	/// The number of reverse gears, which GetGear subtracts from the transmission's gear index.
	/// </summary>
	[Space ( 3 )]
	[Header ( "Transmision" )]
	private int backwardsGearsCount = 1;

	void Update(){
    }

    public void Start () { 

        carInfo = Singleton<ManagerCarInfo>.instance.GetCarInfoById ( carID );
        carInfo.currentCarStatus = this;  
        if ( !dummy )
        {
            // The engine is cast directly to GasMotor. The computed speed also becomes
            // VehicleParent.topSpeed, which CarLightRay reads to scale its fade rate.
            gMotor = (GasMotor)iMotor;
            maxVehicleSpeed = CalculateMaxSpeed ( );
            vehicleParentReference.topSpeed = maxVehicleSpeed;

            axesExteriorCameraController = exteriorCamera.GetComponent<VehicleAxesCameraController>();

            // Velocity is zeroed and vertical position frozen here. OnFinishedLoading lifts the
            // constraints once the scene is ready.
            LockRigidbody();
            axesExteriorCameraController.EnterFixedMode ( );
        }
        // Load runs last, after gMotor and the camera controller are set.
        Load ( );
	}

	void OnEnable(){
		ManagerScenes.OnFinishedLoading += OnFinishedLoading;

        Scene2GameLogic.OnFreeModeEnter += OnFreeModeEnter;
        Scene2GameLogic.OnChallengeModeEnter += OnChallengeModeEnter;
    }

	void OnDisable(){
		ManagerScenes.OnFinishedLoading -= OnFinishedLoading;
        Scene2GameLogic.OnFreeModeEnter -= OnFreeModeEnter;
        Scene2GameLogic.OnChallengeModeEnter -= OnChallengeModeEnter;
    }

	private void OnFinishedLoading()
    {
		// The handler unsubscribes itself, so it acts only on the first finished-loading event
		// after each enable.
		ManagerScenes.OnFinishedLoading -= OnFinishedLoading;

        if ( !dummy )
        {
            UnlockRigidbody();
            if ( ( dratavioStuntDetectReference != null ) )
            {
                dratavioStuntDetectReference.detecSkills ( true ); 
            }
		}
	}

    /// <summary>
    /// Walks the drive chain from the motor's first output. The time of the last torque-curve key,
    /// times 1000, is divided by the top gear ratio of a GearboxTransmission or the maxRatio of a
    /// ContinuousTransmission. At a Suspension with a wheel it is then divided by 314.15927 and
    /// multiplied by the wheel circumference. Key time 7, top ratio 2 and tire radius 0.35 give
    /// 7000 / 2 / 314.15927 * 2.199 ≈ 24.5. Any missing link returns -1. Needs gMotor, which Start
    /// sets.
    /// </summary>
    public float CalculateMaxSpeed ( )
    {
        bool helper = false;
        float returnSpeed = 0;
        if ( gMotor.outputDrives != null )
        {
            if ( gMotor.outputDrives.Length > 0 )
            {
                returnSpeed = gMotor.torqueCurve.keys[gMotor.torqueCurve.length - 1].time * 1000;

                DriveForce drive = gMotor.outputDrives[0];
                // The loop ends only at a Suspension or at a broken link. Each Transmission step
                // follows its first output drive, and other Transmission types pass through
                // without dividing.
                while ( !helper )
                {
                    if ( drive )
                    {
                        if ( drive.GetComponent<Transmission>( ) )
                        {
                            Transmission trans = drive.GetComponent<Transmission> ( );

                            if ( trans is GearboxTransmission )
                            {
                                GearboxTransmission gearTrans = (GearboxTransmission)trans;
                                returnSpeed /= gearTrans.gears[gearTrans.gears.Length - 1].ratio;
                            }
                            else if ( trans is ContinuousTransmission )
                            {
                                ContinuousTransmission continuousTrans = (ContinuousTransmission)trans;
                                returnSpeed /= continuousTrans.maxRatio;
                            }

                            if ( trans.outputDrives.Length > 0 )
                            {
                                drive = trans.outputDrives[0];
                            }
                            else
                            {
                                returnSpeed = -1;
                                helper = true;
                            }
                        }
                        else if ( drive.GetComponent<Suspension>( ) )
                        {
                            Suspension sus = drive.GetComponent<Suspension> ( );

                            if ( sus.wheel )
                            {
                                returnSpeed /= 314.15927f;
                                returnSpeed *= (sus.wheel.tireRadius * 2) * Mathf.PI;
                            }
                            else
                            {
                                returnSpeed = -1;
                            }

                            helper = true;
                        }
                        else
                        {
                            returnSpeed = -1;
                            helper = true;
                        }
                    }
                    else
                    {
                        returnSpeed = -1;
                        helper = true;
                    }
                }
            }
            else
            {
                returnSpeed = -1;
            }
        }
        else
        {
            returnSpeed = -1;
        }

        return returnSpeed;
    }

    public void Load ( )
    {
        carID = carInfo.ID;
        // The camera mode comes from player settings, not from the serialized field.
        cameraMode = Singleton<ManagerPlayerSettigns>.instance.carCamera;

        if ( upgradeManager != null )
        {
            upgradeManager.SetUpgradePercentage ( carInfo.GetUpgradePercentage ( ) );
        }
        LoadVisualsColor ( );

        if ( !dummy )
        {
            // The main camera is parented under this car's pivot, so it moves with the car.
            Camera.main.transform.parent = cameraPivot.transform;

            axesExteriorCameraController = exteriorCamera.GetComponent<VehicleAxesCameraController>();
            axesExteriorCameraController.target = cameraTransformFollow;

			// The FOV is captured before GraphicsModeChanger.ChangeCarCamera is applied to the
			// same camera.
			OriginalCameraFOV = cameraReference.fieldOfView;
            GraphicsModeChanger.ChangeCarCamera ( Singleton<ManagerPlayerSettigns>.instance.quality, cameraReference );

            if ( crashParticles )
            {
                crashParticles.ChangeColor ( carInfo.carVisualsConfiguration.colorConfiguration.colorInfo.bodyColor.material.materialHigh.color );
            }

            // Applied last, after the follow target is set. SetCameraMode then replaces
            // cameraReference with the chosen rig's camera.
            SetCameraMode ( cameraMode );

        }
    }

    /// <summary>
    /// BACK_CAMERA and INNER_CAMERA swap which model and camera rig are active, and update
    /// cameraReference and cameraMode. CHRONOS_CAMERA and NO_CHRONOS_CAMERA only attach the
    /// exterior rig to this car or detach it to the scene root, leaving cameraMode unchanged.
    /// </summary>
    public void SetCameraMode ( CarCamera cameraMode )
    {
        switch ( cameraMode )
        {
        case CarCamera.BACK_CAMERA:
            carExterior.gameObject.SetActive ( true );
            exteriorCameraSystem.SetActive ( true );
        

            // Traffic spawning follows the active camera only outside a challenge.
            if ( trafficLauncher && !challengeOnProgress )
            {
                trafficLauncher.RepositionSpawner ( exteriorCamera.transform );
            }

            carInterior.gameObject.SetActive ( false );
            interiorCameraSystem.SetActive ( false );
            cameraReference = exteriorCamera;
            this.cameraMode = cameraMode;
            break;

        case CarCamera.INNER_CAMERA:
            carInterior.gameObject.SetActive ( true );
            interiorCameraSystem.SetActive ( true );


            if ( trafficLauncher && !challengeOnProgress )
            {
                trafficLauncher.RepositionSpawner ( interiorCamera.transform );
            }

            carExterior.gameObject.SetActive ( false );
            exteriorCameraSystem.SetActive ( false );
            
            cameraReference = interiorCamera;
            this.cameraMode = cameraMode;
            break;
        case CarCamera.CHRONOS_CAMERA:
            exteriorCameraSystem.transform.parent = transform;
            break;

        case CarCamera.NO_CHRONOS_CAMERA:
            exteriorCameraSystem.transform.parent = null;
            break;
        }

        // Runs for every mode: the interior rig's local X rotation is reset to 0, while Y and Z
        // are kept.
        auxRotation = interiorCameraSystem.transform.localEulerAngles;
        interiorCameraSystem.transform.localEulerAngles = new Vector3 ( 0, auxRotation.y, auxRotation.z );
    }

    public void OnChallengeModeEnter ( )
    {
        challengeOnProgress = true;
        // Entering a challenge puts the exterior camera back into fixed mode and resets
        // MobileInputGet. PrepareToStartChallengeCountDown leaves fixed mode again.
        axesExteriorCameraController.EnterFixedMode ( );

        mobileImputGet.ResetInputs ( );
    }

    public void OnFreeModeEnter ( )
    {
        challengeOnProgress = false;
    }

	/// <summary>
	/// Any mode other than BACK_CAMERA switches to BACK_CAMERA. The choice is stored in player
	/// settings, so Load restores it.
	/// </summary>
	public void ChangeCameraPosition(){
		if ( cameraMode == CarCamera.BACK_CAMERA )
        {
			SetCameraMode ( CarCamera.INNER_CAMERA );
			Singleton<ManagerPlayerSettigns>.instance.carCamera = CarCamera.INNER_CAMERA;
		} 
		else{
			SetCameraMode ( CarCamera.BACK_CAMERA );
			Singleton<ManagerPlayerSettigns>.instance.carCamera = CarCamera.BACK_CAMERA;
		}
	}

	public void PrepareToStartChallengeCountDown () { 
        axesExteriorCameraController.ExitFixedMode ();
    }
    
    public void PrepareToStartChallenge () { 
        
    }

    public void UnlockRigidbody ( ) { 
        vehicleParentReference.rb.constraints = RigidbodyConstraints.None;
        vehicleParentReference.rb.useGravity = true; 
    }
    
    /// <summary>
    /// Velocities are zeroed before the Y position is frozen. UnlockRigidbody later clears all
    /// constraints and turns gravity on.
    /// </summary>
    public void LockRigidbody ( ) { 
        StopRigidbody ( );
        vehicleParentReference.rb.constraints = RigidbodyConstraints.FreezePositionY;
    }

    /// <summary>
    /// Acts on carRigidbody, while StopCarRigidBody zeroes the same values on
    /// vehicleParentReference.rb.
    /// </summary>
    public void StopRigidbody () { 
        carRigidbody.velocity = Vector3.zero;
        carRigidbody.angularVelocity = Vector3.zero; 
    }

    public void ResetInputs()
    {
        vehicleParentReference.ResetInputs();
        mobileImputGet.ResetInputs();
    }

    public void StopCarRigidBody () {
        vehicleParentReference.rb.angularVelocity = Vector3.zero;
        vehicleParentReference.rb.velocity = Vector3.zero;
    }

    public void ResetCameraPosition()
    {
        // Only the exterior camera is reset; INNER_CAMERA does nothing here.
        if ( cameraMode == CarCamera.BACK_CAMERA )
        {
            if ( cameraResetTransform )
            {
                // The controller is disabled while its transform and the exterior rig move to
                // cameraResetTransform. SetCameraMode then reapplies the current mode.
                axesExteriorCameraController.enabled = false;
                axesExteriorCameraController.transform.position = cameraResetTransform.position;
                axesExteriorCameraController.transform.rotation = cameraResetTransform.rotation;
                axesExteriorCameraController.enabled = true;
                exteriorCameraSystem.transform.position = cameraResetTransform.position;
                exteriorCameraSystem.transform.rotation = cameraResetTransform.rotation;
                SetCameraMode(cameraMode);
            }
            else
            {
                Debug.LogError ( "Se ha perdido la referencia al transform de reseteo de la camara. Comprobar si CarStatus lo tiene asignado" );
            }

        }
    }

    public void FreeMode() {}

	/// <summary>
	/// Null is logged and ignored. Otherwise the material is applied through
	/// carColorApplyConfiguration and the choice is recorded in carVisualsConfiguration, which
	/// SaveVisualsColor persists.
	/// </summary>
	public void SetBodyColor ( ColorInfo colorInfo )
    {
        if ( colorInfo == null )
        {
            Debug.LogError ( "COLORINFO ES NULO"  );
            return;
        }
        carColorApplyConfiguration.ChangeBodyTone(colorInfo.material);
        carInfo.carVisualsConfiguration.SetBodyColor(colorInfo);
	}

    public void SetRimsColor ( ColorInfo colorInfo )
    {
        if ( colorInfo == null )
        {
            Debug.LogError ( "COLORINFO ES NULO" );
            return;
        }
        carColorApplyConfiguration.ChangeRimsTone ( colorInfo.material );
		carInfo.carVisualsConfiguration.SetRimsColor ( colorInfo );
    }

    public void SetWindowColor ( ColorInfo colorInfo )
    {
        if ( colorInfo == null )
        {
            Debug.LogError ( "COLORINFO ES NULO" );
            return;
        }
        carColorApplyConfiguration.ChangeWindowsTone ( colorInfo.material );
		carInfo.carVisualsConfiguration.SetWindowColor ( colorInfo );
    }
    public void SetLightAtributte(float value)
    {
        carColorApplyConfiguration.ChangeBodyLightValue(value);
    }

    public ColorInfo GetBodyColor()
    {
        return carInfo.carVisualsConfiguration.colorConfiguration.colorInfo.bodyColor;
    }

    public ColorInfo GetRimsColor()
    {
        return carInfo.carVisualsConfiguration.colorConfiguration.colorInfo.rimColor;
    }

    public ColorInfo GetWindowColor()
    {
        return carInfo.carVisualsConfiguration.colorConfiguration.colorInfo.windowColor;
    }

	public void SaveVisualsColor()
    {
		carInfo.carVisualsConfiguration.Save();
	}

	/// <summary>
	/// Skipped when no carColorApplyConfiguration is assigned. Otherwise the stored body, window
	/// and rim colors are reapplied through the setters above.
	/// </summary>
	public void LoadVisualsColor()
    {
        if ( carColorApplyConfiguration )
        {
            CarColorsInfo visualsData = carInfo.carVisualsConfiguration.colorConfiguration.colorInfo;

            this.SetBodyColor(visualsData.bodyColor);
            this.SetWindowColor(visualsData.windowColor);
            this.SetRimsColor(visualsData.rimColor);
        }
	}

	/*
	 * Metodos del Dashboard 
	 *
	 */ 

	public float GetCurrentVelocity()
	{
		if ( carRigidbody == null )
			return 0f;

		return carRigidbody.velocity.magnitude; 
	}

	public float GetVelocityProgress()
	{
		float _currentSpeed = GetCurrentVelocity ( );
		// InverseLerp clamps to 0..1: with maxVehicleSpeed 40, a speed of 10 gives 0.25. A dummy
		// leaves maxVehicleSpeed at 0, which gives 0.
		float _progress = Mathf.InverseLerp ( 0, maxVehicleSpeed, _currentSpeed );
		return _progress;
	}

	public string GetGear()
	{
        if ( !gMotor )
        {
            return "N";
        }
		// The gear index minus the reverse count: index 0 gives -1 and shows R, 1 gives N, and 3
		// gives 2.
		int gear = gMotor.transmission.currentGear - backwardsGearsCount;
		string currentGear = string.Empty;
		if (gear > 0)
			currentGear = gear.ToString();
		else if (gear >= 0)
			currentGear = "N";
		else
			currentGear = "R"; // marcha atrás

		return currentGear;
	} 

	public float GetEngineRPMZeroOne()
	{

		// Cars without a GasMotor, including dummies, report 0.
		if (gMotor != null)
		{
			float _engineZeroOne = gMotor.CalculateVisualRPMZeroOne ();
			return _engineZeroOne;
		}
		return 0f;
	}

	public void PlayBreakableOjbectSound(AudioClip clip, float volume, float pitch)
    {
        breakableObjectsAudioSource.pitch = pitch;
        breakableObjectsAudioSource.PlayOneShot ( clip, volume );
    }

    /// <summary>
    /// Este método se llama el pulsar el botón de respawn. 
    /// </summary>
    public void ReSpawnCar()
    {
        // Respawning and point resetting are ignored on dummy cars.
        if ( !dummy )
        {
            reSpawnBehaviour.ReSpawn();
        }
    }

    /// <summary>
    /// Este método se llama al cargar la escena
    /// </summary>
    public void ResetRespawnPoints ( )
    {
        if ( !dummy )
        {
            reSpawnBehaviour.ResetPoints ( );
        }
    }
}
