/*
 * Routes gameplay events to active missions. AddActiveMission files each mission into one list per
 * MissionType, and RemoveActiveMission takes it out again. Each Update method walks a single list
 * and calls RecordProgress on every entry. The public ones take a value from their caller, and the
 * private ones handle static events subscribed in OnEnable. For the three trigger-based jump
 * types, the recorder also raises static enable and disable events that MissionTriggerBehaviour
 * uses to show or hide its trigger objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionRecorder : MonoBehaviour {

	/// <summary>
	/// There is one list per mission type. AddActiveMission picks the list from
	/// missionData.mission, and each Update method reads only its own list.
	/// </summary>
	public List<MissionDriveDistance>   driveDistanceMissions;
    public List<MissionDriftDistance>   driftDistanceMissions;
    public List<MissionPhotoCount>      photoCounterMissions;
    public List<MissionJumpTotalTime>   jumpTimeMissions;
    public List<MissionJumpTimeAtOnce>  jumpTimeAtOnce;
    public List<MissionJumpCount>       jumpCountMissions;
    public List<MissionCustomizeCar>    customizeCarMissions;
    public List<MissionDestroyObject>   destroyBreakablesMissions;
    public List<MissionSpeedLimitTime>  speedLimitTimeMissions;
    public List<MissionScratchCount>    scratchCountMissions;
    public List<MissionJumpTruck>       jumpTruckMissions;
    public List<MissionJumpDoughnut>    jumpDoughnutMissions;
    public List<MissionJumpTubePlatform> jumpTubePlatformMissions;
    public List<MissionCompleteChallengeCount> completeChallengeCountMissions;
    public List<MissionBullEyeCount>    bullEyeCountMissions;
    public List<MissionBullEyeRewardCount> bullEyeRewardCountMissions;
    public List<MissionBurnoutTimeAtOnce> burnoutTimeAtOnceMissions;

    //Events variables
    private static MissionTriggerEnable trigger1;
    /// <summary>
    /// These static backing delegates are shared by every recorder instance and raised from
    /// AddActiveMission and RemoveActiveMission. A null value means there is no subscriber, so
    /// nothing is raised.
    /// </summary>
    private static MissionTriggerDisable trigger2;

    /// <summary>
    /// The explicit add and remove accessors only allow subscribing from outside; raising the event
    /// stays in this class through trigger1 and trigger2.
    /// </summary>
    public static event MissionTriggerEnable OnMissionTriggerEnabled
    {
        add { trigger1 += value; }
        remove { trigger1 -= value; }
    }

    public static event MissionTriggerDisable OnMissionTriggerDisabled
    {
        add { trigger2 += value; }
        remove { trigger2 -= value; }
    }

    /// <summary>
    /// These subscriptions must mirror OnDisable. While the recorder is disabled, it receives no
    /// photo, customization, trigger, challenge or bullseye events, so matching missions do not
    /// advance.
    /// </summary>
    void OnEnable()
    {
        PhotoInfo.OnPhotoTaken                              += UpdatePhotoCounter;
        GUIControllerWorkshop.OnCarCustomizationApply       += UpdateCarCustomization;
        MissionTriggerBehaviour.OnMissionTriggerTriggered   += UpdateTriggerMissions;
        Challenge.OnChallengeCompleted                      += UpdateCompleteChallengeCountMissions;
        ManagerBulleye.OnCollectionableInfoPicked           += UpdateBullEyeMissions;
    }

    void OnDisable()
    {
        PhotoInfo.OnPhotoTaken                              -= UpdatePhotoCounter;
        GUIControllerWorkshop.OnCarCustomizationApply       -= UpdateCarCustomization;
        MissionTriggerBehaviour.OnMissionTriggerTriggered   -= UpdateTriggerMissions;
        Challenge.OnChallengeCompleted                      -= UpdateCompleteChallengeCountMissions;
        ManagerBulleye.OnCollectionableInfoPicked           -= UpdateBullEyeMissions;
    }
	
	/// <summary>
	/// Sets the manager's missionRecorder before asking it to add missions. A null manager leaves
	/// the lists as they already are.
	/// </summary>
	public void Init (MissionsManager missionsManager){
		if (missionsManager != null) {
			missionsManager.missionRecorder = this;
			missionsManager.AddMissionsToMissionRecorder ();
		}
	}

    /// <summary>
    /// Files the mission by its MissionType. The cast throws InvalidCastException if the
    /// component's class does not match the type in its data, and types without a case are ignored.
    /// Adding does not check for duplicates, so a mission added twice gets each event twice.
    /// </summary>
    public void AddActiveMission(Mission mission) {

        switch (mission.missionData.mission)
        {
            case MissionType.DRIFT_DISTANCE:
                driftDistanceMissions.Add((MissionDriftDistance)mission);
                break;

            case MissionType.DRIVEN_DISTANCE:
                driveDistanceMissions.Add((MissionDriveDistance)mission);
                break;

            case MissionType.JUMP_TIME:
                jumpTimeMissions.Add((MissionJumpTotalTime)mission);
                break;

            case MissionType.JUMP_TIME_AT_ONCE:
                jumpTimeAtOnce.Add((MissionJumpTimeAtOnce)mission);
                break;

            case MissionType.PHOTO_COUNTER:
                photoCounterMissions.Add((MissionPhotoCount)mission);
                break;

            case MissionType.JUMP_COUNT:
                jumpCountMissions.Add((MissionJumpCount)mission);
                break;

            case MissionType.CUSTOMIZE_CAR:
                customizeCarMissions.Add((MissionCustomizeCar)mission);
                break;

            case MissionType.DESTROY_BREAKABLES:
                destroyBreakablesMissions.Add((MissionDestroyObject)mission);
                break;

            case MissionType.SPEED_LIMIT_TIME:
                speedLimitTimeMissions.Add((MissionSpeedLimitTime)mission);
                break;

            case MissionType.SCRATCH_COUNT:
                scratchCountMissions.Add((MissionScratchCount)mission);
                break;

            // For the three trigger-based jump types, every add raises the enable event, even when
            // a mission of that type is already listed; an already active trigger object is simply
            // set active again.
            case MissionType.JUMP_TRUCK:
                
                jumpTruckMissions.Add((MissionJumpTruck)mission);
                if (trigger1 != null)
                {
                    // execute the event
                    trigger1(MissionTriggerType.TRUCK_RAMP);
                }
                break;

            case MissionType.JUMP_DOUGHNUT:
                jumpDoughnutMissions.Add((MissionJumpDoughnut)mission);

                if (trigger1 != null)
                {
                    // execute the event
                    trigger1(MissionTriggerType.DOUGNUT);
                }
                break;

            case MissionType.JUMP_TUBE_PLATFORM:
                jumpTubePlatformMissions.Add((MissionJumpTubePlatform)mission);
                if (trigger1 != null)
                {
                    // execute the event
                    trigger1(MissionTriggerType.TUBE_PLATFORM);
                }
                break;

            case MissionType.COMPLETE_CHALLENGE_COUNT:
                completeChallengeCountMissions.Add((MissionCompleteChallengeCount)mission);
                break;

            case MissionType.BULLEYE_COUNT:
                bullEyeCountMissions.Add((MissionBullEyeCount)mission);
                break;

            case MissionType.BULLEYE_REWARD_COUNT:
                bullEyeRewardCountMissions.Add((MissionBullEyeRewardCount)mission);
                break;

            case MissionType.BURNOUT_TIME_AT_ONCE:
                burnoutTimeAtOnceMissions.Add((MissionBurnoutTimeAtOnce)mission);
                break;
        }
    }

    /// <summary>
    /// Removing an absent mission is a no-op, but the disable event still fires for ramp types
    /// when no mission of that type remains.
    /// </summary>
    public void RemoveActiveMission(Mission mission) {

        // List.Remove drops only the first matching entry, so a mission added twice stays in the
        // list once.
        switch (mission.missionData.mission)
        {
            case MissionType.DRIFT_DISTANCE:
                driftDistanceMissions.Remove((MissionDriftDistance)mission);
                break;

            case MissionType.DRIVEN_DISTANCE:
                driveDistanceMissions.Remove((MissionDriveDistance)mission);
                break;

            case MissionType.JUMP_TIME:
                jumpTimeMissions.Remove((MissionJumpTotalTime)mission);
                break;

            case MissionType.JUMP_TIME_AT_ONCE:
                jumpTimeAtOnce.Remove((MissionJumpTimeAtOnce)mission);
                break;

            case MissionType.PHOTO_COUNTER:
                photoCounterMissions.Remove((MissionPhotoCount)mission);
                break;

            case MissionType.JUMP_COUNT:
                jumpCountMissions.Remove((MissionJumpCount)mission);
                break;

            case MissionType.CUSTOMIZE_CAR:
                customizeCarMissions.Remove((MissionCustomizeCar)mission);
                break;

            case MissionType.DESTROY_BREAKABLES:
                destroyBreakablesMissions.Remove((MissionDestroyObject)mission);
                break;

            case MissionType.SPEED_LIMIT_TIME:
                speedLimitTimeMissions.Remove((MissionSpeedLimitTime)mission);
                break;

            case MissionType.SCRATCH_COUNT:
                scratchCountMissions.Remove((MissionScratchCount)mission);
                break;

            // Disabling fires only once no mission of the same type stays in the list.
            case MissionType.JUMP_TRUCK:

                jumpTruckMissions.Remove((MissionJumpTruck)mission);
                // With two truck missions listed, removing one leaves Count at 1 and the ramp
                // enabled; removing the second raises the disable event.
                if (trigger2 != null && jumpTruckMissions.Count == 0)
                {
                    // execute the event
                    trigger2(MissionTriggerType.TRUCK_RAMP);
                }
                break;

            case MissionType.JUMP_DOUGHNUT:
                jumpDoughnutMissions.Remove((MissionJumpDoughnut)mission);

                if (trigger2 != null && jumpDoughnutMissions.Count == 0)
                {
                    // execute the event
                    trigger2(MissionTriggerType.DOUGNUT);
                }
                break;

            case MissionType.JUMP_TUBE_PLATFORM:
                jumpTubePlatformMissions.Remove((MissionJumpTubePlatform)mission);
                if (trigger2 != null && jumpTubePlatformMissions.Count == 0)
                {
                    // execute the event
                    trigger2(MissionTriggerType.TUBE_PLATFORM);
                }
                break;

            case MissionType.COMPLETE_CHALLENGE_COUNT:
                completeChallengeCountMissions.Remove((MissionCompleteChallengeCount)mission);
                break;

            case MissionType.BULLEYE_COUNT:
                bullEyeCountMissions.Remove((MissionBullEyeCount)mission);
                break;

            case MissionType.BULLEYE_REWARD_COUNT:
                bullEyeRewardCountMissions.Remove((MissionBullEyeRewardCount)mission);
                break;

            case MissionType.BURNOUT_TIME_AT_ONCE:
                burnoutTimeAtOnceMissions.Remove((MissionBurnoutTimeAtOnce)mission);
                break;

        }
    }

    /// <summary>
    /// Each Update method passes its value unchanged to every mission in one list, and that
    /// mission's RecordProgress decides what counts; drift missions add the distance to their
    /// total.
    /// </summary>
    public void UpdateDriftDistanceMissions(float distance) 
	{
		for (int i=0; i< driftDistanceMissions.Count; i++) 
		{
            driftDistanceMissions[i].RecordProgress(distance); 
		}
	}

    public void UpdateDriveDistanceMissions(float distance)
    {
        for (int i = 0; i < driveDistanceMissions.Count; i++)
        {
            driveDistanceMissions[i].RecordProgress(distance);
        }
    }

    public void UpdateJumpTimeMissions(float time)
    {
        for (int i = 0; i < jumpTimeMissions.Count; i++)
        {
            jumpTimeMissions[i].RecordProgress(time);
        }
    }

    /// <summary>
    /// Each MissionJumpTimeAtOnce checks the time against its own targetValue, so one long jump can
    /// complete several of these missions at once.
    /// </summary>
    public void UpdateJumpTimeAtOnce(float time)
    {
        for (int i = 0; i < jumpTimeAtOnce.Count; i++)
        {
            jumpTimeAtOnce[i].RecordProgress(time);
        }
    }

    /// <summary>
    /// The jump time is used as a count here: MissionJumpCount adds one for each time at or above
    /// its minimum, whatever the length.
    /// </summary>
    public void UpdateJumpCounter(float time)
    {
        for (int i = 0; i < jumpCountMissions.Count; i++)
        {
            jumpCountMissions[i].RecordProgress(time);
        }
    }

    public void UpdateScratchCountMissions(float count)
    {
        for (int i = 0; i < scratchCountMissions.Count; i++)
        {
            scratchCountMissions[i].RecordProgress(count);
        }
    }

    /// <summary>
    /// Handles PhotoInfo.OnPhotoTaken. The photo's details are ignored, and each photo counts as 1.
    /// </summary>
    void UpdatePhotoCounter(PhotoInfo photoInfo)
    {
        for (int i = 0; i < photoCounterMissions.Count; i++)
        {
            photoCounterMissions[i].RecordProgress(1);
        }
    }

    /// <summary>
    /// Handles GUIControllerWorkshop.OnCarCustomizationApply, where each apply counts as one
    /// customization.
    /// </summary>
    void UpdateCarCustomization()
    {
        for (int i = 0; i < customizeCarMissions.Count; i++)
        {
            customizeCarMissions[i].RecordProgress(1);
        }
    }

    /// <summary>
    /// The enum value is passed as a float. MissionDestroyObject cuts it back to an int and
    /// compares it with its auxiliarValue, so only missions aimed at this breakable type advance.
    /// </summary>
    public void UpdateObjectDestruction(MissionBreakableType breakableObjecType)
    {
        for (int i = 0; i < destroyBreakablesMissions.Count; i++)
        {
            destroyBreakablesMissions[i].RecordProgress((float)breakableObjecType);
        }
    }

    public void UpdateSpeedLimitTimeMissions(float speed)
    {
        for (int i = 0; i < speedLimitTimeMissions.Count; i++)
        {
            speedLimitTimeMissions[i].RecordProgress(speed);
        }
    }

    /// <summary>
    /// Handles MissionTriggerBehaviour.OnMissionTriggerTriggered by mapping the trigger type to its
    /// jump list; any other type is ignored.
    /// </summary>
    void UpdateTriggerMissions(MissionTriggerType triggerType) {
        switch (triggerType) {
            case MissionTriggerType.TRUCK_RAMP:
                UpdateJumpTruckMissions();
                break;
            case MissionTriggerType.DOUGNUT:
                UpdateJumpDoughnutMissions();
                break;
            case MissionTriggerType.TUBE_PLATFORM:
                UpdateJumpTubePlatformMissions();
                break;
        }
    }

    /// <summary>
    /// Each pass through the trigger counts as one jump for every listed mission of that kind.
    /// </summary>
    void UpdateJumpTruckMissions() {
        for (int i = 0; i < jumpTruckMissions.Count; i++) {
            jumpTruckMissions[i].RecordProgress(1);
        }
    }

    void UpdateJumpDoughnutMissions()
    {
        for (int i = 0; i < jumpDoughnutMissions.Count; i++)
        {
            jumpDoughnutMissions[i].RecordProgress(1);
        }
    }

    void UpdateJumpTubePlatformMissions()
    {
        for (int i = 0; i < jumpTubePlatformMissions.Count; i++)
        {
            jumpTubePlatformMissions[i].RecordProgress(1);
        }
    }

    /// <summary>
    /// Handles Challenge.OnChallengeCompleted, where one completed challenge adds 1 to each
    /// counting mission.
    /// </summary>
    void UpdateCompleteChallengeCountMissions()
    {
        for (int i = 0; i < completeChallengeCountMissions.Count; i++)
        {
            completeChallengeCountMissions[i].RecordProgress(1);
        }
    }

    /// <summary>
    /// Count missions get 1 per pickup. Reward-count missions get the amount ManagerBulleye gives
    /// for the picked item's type, looked up once per mission.
    /// </summary>
    void UpdateBullEyeMissions(BulleyeInfo info)
    {
        for (int i = 0; i < bullEyeCountMissions.Count; i++)
        {
            bullEyeCountMissions[i].RecordProgress(1);
        }

        for (int i = 0; i < bullEyeRewardCountMissions.Count; i++)
        {
            bullEyeRewardCountMissions[i].RecordProgress(Singleton<ManagerBulleye>.instance.GetRewardByType(info.type).amount);
        }
    }

    /// <summary>
    /// MissionBurnoutTimeAtOnce treats any positive value as one more fixed step of burnout and
    /// anything else as a break in the streak, so it expects one call per physics step.
    /// </summary>
    public void UpdateBurnotTimeAtOnceMissions(float burnout) {
        for (int i = 0; i < burnoutTimeAtOnceMissions.Count; i++)
        {
            burnoutTimeAtOnceMissions[i].RecordProgress(burnout);
        }
    }
}
