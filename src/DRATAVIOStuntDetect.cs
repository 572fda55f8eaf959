using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Turns vehicle state each physics step into stunt records sent to stuntReader; nothing runs until
/// detecSkills(true) and a reader is set.
/// </summary>
[DisallowMultipleComponent]
public class DRATAVIOStuntDetect : MonoBehaviour
{
    #region Subscription Methods

    public static event BreakablePropHitCallBack OnBreakableObjectHit;

    #endregion

    [Header("CarParent Transform")]
    public Transform tr;
    Rigidbody rb;
    VehicleParent vp;
    public StuntReader stuntReader;

    public float score;

    bool drifting;
    float driftTime;
    float driftDist;

    float endDriftTime;

    public bool detecDistance = true;
    public bool detectDrift = true;
    public bool detectJump = true;
    public bool detectFlips = true;
    public bool detectSpeed = true;
    public bool detectScratchs = true;
    public bool detectBreakableHits = true;
    public bool detectBarrelRolls = true;
    public bool detectBurnout = true;

    // Temporal variable to store drift values until the next frame
    float driftDistIncrement;

    // Storage for the current jump air time
    float jumpTime;
    // Temporal variable for the jump distance
    float jumpDistIncrement;
    // Storage for the current jump distance
    float jumpDist;
    // Starting position of the jump (if you want to integrate distance instead of incrementing it)
    Vector3 jumpStart;

    // The actual kilometers and meters
    float distanceCount;
    double distanceCountRound;

    // Instance of the stunts list, here you can add new stunts and define their properties
    List<Stunt> stunts = new List<Stunt>();
    // Store the stunts that were done when they finish
    List<Stunt> doneStunts = new List<Stunt>();

    // Counter to decrease the jump's air time, so the jump doesn't end when hitting a small obstacle
    public int jumpHitCounterLimit = 5;

    // The string sent to the screen
    [NonSerialized]
    public string stuntString;
    public Motor engine;

    // Enable stunt detection
    bool detectSkills;

    int jumpHitCounter;

    bool burnoutStart;
    float burnoutTime;

    #region Methods

    void Start()
    {
        // Get the Rigidbody and Vehicle parent components
        rb = tr.GetComponent<Rigidbody>();
        vp = tr.GetComponent<VehicleParent>();
    }

    public void detecSkills(bool active)
    {
        detectSkills = active;
    }
    /// <summary>
    /// Subscription depends on detectBreakableHits at enable time; changing the flag while enabled
    /// can leave the handler subscribed.
    /// </summary>
    void OnEnable()
    {
        if (detectBreakableHits)
        {
            //Subscribe to the ScoreBreakableProp event            
            ScoreBreakableProp.OnBreakablePropHit += OnBreakablePropHit;
        }
    }

    void OnDisable()
    {
        if (detectBreakableHits)
        {
            ScoreBreakableProp.OnBreakablePropHit -= OnBreakablePropHit;
        }
    }

    public void SetStuntReader(StuntReader str)
    {
        stuntReader = str;
    }

    /// <summary>
    /// Crashing resets drift and the roll list, so a crash cancels those stunts instead of scoring
    /// them.
    /// </summary>
    void FixedUpdate()
    {
        // Detect stunts
        if (stuntReader != null && detectSkills)
        {
            // DRIFT
            if (detectDrift && !vp.crashing)
            {
                DetectDrift();
            }
            else
            {
                drifting = false;
                driftTime = 0;
                driftDist = 0;
            }

            // DRIVE
            if (detecDistance && !vp.crashing)
            {
                DetectDistance();
            }

            // JUMP
            if (detectJump)
            {
                DetectJump();
            }
            else
            {
                jumpTime = 0;
            }

            // SPEED
            if (detectSpeed)
            {
                DetectSpeed();
            }

            if (detectBurnout)
            {
                DetectBurnout();
            }

            // ROLLS
            if (detectFlips && !vp.crashing)
            {
                DetectRolls();
            }
            else
            {
                stunts.Clear();
            }
        }
    }

    void DetectDrift()
    {
        // Check amount of grounded wheels and horizontal speed
        if (vp.groundedWheels > 0)
        {
            // Drift activate
            if (Mathf.Abs(vp.localVelocity.x) > 5)
            {
                endDriftTime = StuntManager.driftConnectDelayStatic;
            }
            else
            {
                // The countdown is in fixed steps scaled by time scale, so slow motion stretches
                // the grace period in frames, not in real time.
                endDriftTime = Mathf.Max(0, endDriftTime - Time.timeScale * TimeMaster.inverseFixedTimeFactor);
            }
        }
        else
        {
            // Leaving the ground ends the drift at once.
            endDriftTime = 0;
        }
        drifting = endDriftTime > 0;

        // Incrementa driftDist by velocity.magnitude (is more convenient to track the entire velocity instead of only the horizontal speed)
        if (drifting)
        {
            driftDistIncrement = vp.velMag * Time.fixedDeltaTime;
            driftDist += driftDistIncrement;
            driftTime += Time.fixedDeltaTime;
			
            // Record the stunt during drifting
            stuntReader.RecordStun(StunType.Drift, driftDistIncrement);
            driftDistIncrement = 0;
        }
        else
        {
            // Registers only drifts with distance, so a single frame of zero speed does not score.
            if (driftDist > 0)
            {
                // Funcion called at the end of the frame
                stuntReader.RegisterStun(StunType.Drift, driftDist);
            }
            driftDist = 0;
            driftTime = 0;
        }
    }

    /// <summary>
    /// Reports each time at least a metre (rounded to hundredths) has built up; the whole amount is
    /// reported and the counter restarts at zero, discarding nothing but rounding.
    /// </summary>
    void DetectDistance()
    {
        // Increment the distance with the velocity and delta time
        distanceCount += vp.velMag * Time.fixedDeltaTime;

        // Round the distance up to the hundredth
        distanceCountRound = System.Math.Round(distanceCount, 2);

        // When the count reaches 1 meter, record the distance traveled
        if (distanceCountRound >= 1)
        {
            // Instantly record the distance
            stuntReader.RecordStun(StunType.Drive, (float)(distanceCountRound));
            // Round down the distance counter count
            distanceCountRound = 0;
            distanceCount = 0;
        }
    }

    void DetectJump()
    {
        if (vp.groundedWheels == 0)
        {
            // Hits while airborne do not add air time; they only count toward cancelling the jump.
            if (vp.crashing)
            {
                // Count the hits against obstacles while in the air
                jumpHitCounter++;
            }
            else
            {
                jumpTime += Time.fixedDeltaTime;
                stuntReader.RecordStun(StunType.Air, Time.fixedDeltaTime);
            }
        }
        else
        {
            if (jumpTime > 0)
            {
                // A landing scores air time only if hits stayed within the limit.
                if (jumpHitCounter <= jumpHitCounterLimit)
                {
                    stuntReader.RegisterStun(StunType.Air, jumpTime);
                }
            }
            jumpHitCounter = 0;
            jumpTime = 0;
        }

        // Cancel the air stunt if you hit an obstacle after many frames (fast enough so you think you are going off-road)
        if (jumpHitCounter > jumpHitCounterLimit)
        {
            jumpHitCounter = 0;
            jumpTime = 0;
        }
    }

    /// <summary>
    /// Records and registers current speed each physics step, so speeding is reported every frame.
    /// </summary>
    void DetectSpeed()
    {
        if (detectSpeed)
        {
            stuntReader.RecordStun(StunType.Speeding, rb.velocity.magnitude);
            stuntReader.RegisterStun(StunType.Speeding, rb.velocity.magnitude);
        }
    }

    public void DetectScratch()
    {
        if (detectScratchs)
        {
            // Scratch the car
            stuntReader.RecordStun(StunType.Scratch, rb.velocity.magnitude);
            stuntReader.RegisterStun(StunType.Scratch, rb.velocity.magnitude);
        }
    }

    public void OnBreakablePropHit(BreakablePropValue v)
    {
        if (detectBreakableHits)
        {
            stuntReader.RecordStun(StunType.Destroy, v.value);
            stuntReader.RegisterStun(StunType.Destroy, v.value);

            // Invoke the event
            if (OnBreakableObjectHit != null)
            {
                OnBreakableObjectHit(v);
            }
        }
    }

    void DetectRolls()
    {
        // Rolls only progress while at least one wheel is on the ground.
        if (vp.groundedWheels >= 1)
        {
            // Check the roll space (the roll type orientation seen from the car)
            foreach (Stunt rollSpace in StuntManager.rollStuntsStatic)
            {
                // Check the car's current angular velocity direction and the stunt angular velocity axis
                if (Vector3.Dot(vp.localAngularVel.normalized, rollSpace.rotationAxis) >= rollSpace.precision)
                {
                    // One tracked instance per roll name; a Stunt copy is made so progress is not
                    // written into the shared template.
                    bool repeated = false;
                    foreach (Stunt curentRoll in stunts)
                    {
                        if (rollSpace.name == curentRoll.name)
                        {
                            repeated = true;
                            break;
                        }
                    }
                    if (!repeated)
                    {
                        // Add a new clone to the list
                        stunts.Add(new Stunt(rollSpace));
                    }
                }
            }
            // Once you created one or multiple instances, track their angle progression while they stay 
            foreach (Stunt s in stunts)
            {
                // Evaluate the stunts and add its fraction of progress, otherwise you'll find dmultiple duplicated stunts in the list
                if (Vector3.Dot(vp.localAngularVel.normalized, s.rotationAxis) >= s.precision)
                {
                    // Add progress for that instance
                    s.progress += rb.angularVelocity.magnitude * Time.fixedDeltaTime;
                }
                // When the instance is "done" record it and clear the lists
                if (s.progress * Mathf.Rad2Deg >= s.angleThreshold)
                {
                    bool repeatedDone = false;
                    {
                        // Recorrer la lista de hecho y ver si ya esta o no
                        foreach (Stunt dS in doneStunts)
                        {
                            if (dS == s)
                            {
                                repeatedDone = true;
                                stunts.Remove(dS);
                                doneStunts.Remove(dS);
                                break;
                            }
                        }
                    }
                    if (detectBarrelRolls)
                    {
						stuntReader.RecordStun(StunType.BarrelRoll, 1);
						stuntReader.RegisterStun(StunType.BarrelRoll, 1);
                    }
                    // One completed roll clears all tracked rolls, so the next needs a full new
                    // rotation, and the loop ends since the list changed.
                    stunts.Clear();
                    doneStunts.Clear();

                    break;
                }
            }

            // stuntsDoneString is built but never used, and doneStunts is never filled here.
            string stuntsDoneString = "";
            foreach (Stunt s in doneStunts)
            {
                // Check for multiples
                if (s.progress * Mathf.Rad2Deg >= s.angleThreshold * 2)
                {
                    stuntsDoneString = " x" + Mathf.FloorToInt((s.progress * Mathf.Rad2Deg) / s.angleThreshold).ToString();
                }
            }
        }
    }

    void DetectBurnout()
    {
        if (detectBurnout)
        {
            if (vp.performingBurnout)
            {
                // Burnout records 1 each step while active; on end a 0 record and the total time
                // are sent once.
                burnoutStart = true;
                burnoutTime += Time.fixedDeltaTime;
                stuntReader.RecordStun(StunType.Burnout, 1);
            }
            else if (burnoutStart)
            {
                burnoutStart = false;
                stuntReader.RecordStun(StunType.Burnout, 0);
                stuntReader.RegisterStun(StunType.Burnout, burnoutTime);
                burnoutTime = 0;
            }
        }
    }
    #endregion
}
