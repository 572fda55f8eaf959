/*
 * Drives one in-game mission slot widget from a MissionSlot. The widget has a progress bar for the
 * current value against the target, a circular timer fill, and an icon whose text and colors
 * depend on the mission state. Init or OnEnable binds the slot and draws the look for its state.
 * The owning controller then calls UpdateData repeatedly; this refreshes the fills and redraws the
 * look when the stored state differs from the one last drawn. Each look change plays the container
 * tweens first and switches the icon and colors after a short delay.
 */
using UnityEngine;
using System.Collections;

public class GUIWdMissionSlotControllerGame : MonoBehaviour {
    public GameObject wdContain;
    /// <summary>
    /// These tweens on wdContain are cached in Awake. Any of them may be absent, so every use
    /// checks it first.
    /// </summary>
    TweenScale wdContainTweenScale;
    TweenRotation wdContainTweenRotation;
    TweenPosition wdContainTweenPosition;

    [Header("Time")]
    public UISprite spFillCircle;
    public UISprite spFillCircleBorder;

    [Header("Progreso")]
    public UISprite spFill;

    public UILabel lbIcon;

    /// <summary>
    /// Serialized so that a slot can be assigned in the scene. While it is unset, Skip, UpdateData
    /// and InitSlotGUI do nothing.
    /// </summary>
    [SerializeField]
    MissionSlot slot;
    float target;
    float value;
    string labelText;

    /// <summary>
    /// The state last drawn, starting as UNASSIGNED. UpdateData compares it with the slot's stored
    /// state to detect a change.
    /// </summary>
    MissionState currentState = MissionState.UNASSIGNED;

    //------------------------------------------
    // Awake
    //------------------------------------------
    void Awake()
    {
        wdContainTweenScale = wdContain.GetComponent<TweenScale>();
        wdContainTweenRotation = wdContain.GetComponent<TweenRotation>();
        wdContainTweenPosition = wdContain.GetComponent<TweenPosition>();
    }

    //------------------------------------------
    // OnEnable
    //------------------------------------------
    public void OnEnable () {
        // Redraws from the slot's current state each time the widget becomes active again.
        InitSlotGUI();
        if (slot) {
            currentState = slot.data.missionDataPrefs.state;
        }
    }
	
    //------------------------------------------
    // Init
    //------------------------------------------
    public void Init(MissionSlot slot) {
        this.slot = slot;
        
        InitSlotGUI();
        // Recording the state here stops the next UpdateData from seeing a change and starting the
        // same transition a second time.
        currentState = slot.data.missionDataPrefs.state;
    }

    //------------------------------------------
    // Skip
    //------------------------------------------
    public void Skip() {
        if (slot) {
            // Ends the mission through the slot's timeout path, tagged as a skip for analytics.
            slot.MissionTimeOut(Analitycs_MISSION_TYPE.SKIP, false);
        }
    }

    //------------------------------------------
    // UpdateData
    //------------------------------------------
    public void UpdateData() {
        if (slot) {
            GetProgress();
            
            // Only these two states show the timer, and both circle sprites take the same fill
            // from the slot.
            if (currentState == MissionState.IN_PROGRESS || currentState == MissionState.WAITING) {
                spFillCircleBorder.fillAmount = spFillCircle.fillAmount = slot.GetFillTimeAmount();
            }

            // Check para activar los cambios dc GUI
            if (currentState != slot.data.missionDataPrefs.state)
            {
                // The state is updated before the redraw, so each state change starts its
                // transition once rather than on every tick.
                currentState = slot.data.missionDataPrefs.state;
                InitSlotGUI();
            }
        }
    }

    //------------------------------------------
    // InitSlotGUI
    //------------------------------------------
    public void InitSlotGUI () {
        if (slot) {
            GetProgress();
            // Any state other than these three leaves the current look as it is.
            switch (slot.mission.missionDataPrefs.state) {
                case MissionState.IN_PROGRESS:
                    UpdateGUIActived();
                    break;
                case MissionState.COMPLETED:
                    UpdateGUICompleted();
                    break;
                case MissionState.WAITING:
                    UpdateGUIWaiting();
                    break;
            }
        }
    }

    //------------------------------------------
    // UI Stuff
    //------------------------------------------
    public void UpdateGUIWaiting()
    {
        StartCoroutine(ChangeColorWaiting());
    }

    public void UpdateGUICompleted()
    {
        StartCoroutine(ChangeColorCompleted());
    }

    public void UpdateGUIActived()
    {
        StartCoroutine(ChangeColorActive());
    }

    //------------------------------------------
    // GetProgress
    //------------------------------------------
    void GetProgress () {

        target = slot.mission.missionData.targetValue;
        value = slot.mission.missionDataPrefs.currentValue;

        // The text reads current / target, and units are added only to the target.
        labelText = GetValueWithUnits(value) + " / " + GetValueWithUnits(target, true);

        if (slot.mission.missionDataPrefs.state == MissionState.COMPLETED) {
            spFill.fillAmount = 1;
        } else {
            // This is the fraction done: a value of 250 against a target of 1000 gives 0.25. A
            // completed mission is forced to full whatever its value.
            spFill.fillAmount = value / target;
        }
    }

    string GetValueWithUnits(float target, bool units = false) {
        // Distance missions go through the meter converter, which adds units only when asked.
        // Every other type is truncated to a whole number, so 12.9 shows as "12".
        switch (slot.mission.missionData.mission) {
            case MissionType.DRIVEN_DISTANCE:
            case MissionType.DRIFT_DISTANCE:
                return Converter.MetersToCurrentUnits(target, true, units);
            default:
                int tempInt = (int) target;
                return tempInt.ToString();
        }
    }

    //------------------------------------------
    // ChangeColorWaiting
    //------------------------------------------
    IEnumerator ChangeColorWaiting()
    {        
        if (wdContainTweenScale)
            wdContainTweenScale.PlayForward();
        if (wdContainTweenRotation)
            wdContainTweenRotation.PlayForward();
        // In the waiting look the position tween is disabled and rewound to its start, while scale
        // and rotation play forward.
        if (wdContainTweenPosition)
        {
            wdContainTweenPosition.enabled = false;
            wdContainTweenPosition.ResetToBeginning();
        }
        // The icon and colors switch only after this 0.375 s wait on the unscaled clock.
        yield return CoroutineUtil.WaitForUnscaledSeconds(0.375f);

        lbIcon.text = "€";

        // Waiting empties the progress bar but keeps the timer fill that UpdateData sets.
        spFill.fillAmount = 0.0f;

        lbIcon.color = GUIUtils.instance.MisionRojoBorde;

        spFillCircle.color = GUIUtils.instance.MisionRojoBorde;
        spFillCircleBorder.color = GUIUtils.instance.MisionRojoFondo;
    }

    //------------------------------------------
    // ChangeColorCompleted
    //------------------------------------------
    IEnumerator ChangeColorCompleted()
    {
        if (wdContainTweenScale)
            wdContainTweenScale.PlayForward();
        if (wdContainTweenRotation)
            wdContainTweenRotation.PlayForward();
        if (wdContainTweenPosition)
        {
            // Completed is the only look that enables the position tween and plays it forward.
            wdContainTweenPosition.enabled = true;
            wdContainTweenPosition.PlayForward();
        }
        yield return CoroutineUtil.WaitForUnscaledSeconds(0.375f);

        lbIcon.text = "%";

        spFill.fillAmount = 1.0f;

        // For a completed mission all three fills are forced to full.
        spFillCircle.fillAmount = 1.0f;
        spFillCircleBorder.fillAmount = 1.0f;

        lbIcon.color = GUIUtils.instance.MisionVerdeCrono;

        spFill.color = GUIUtils.instance.MisionVerdeBase;

        spFillCircle.color = GUIUtils.instance.MisionVerdeBase;
        spFillCircleBorder.color = GUIUtils.instance.MisionVerdeMuyBorde;
    }

    //------------------------------------------
    // ChangeColorActive
    //------------------------------------------
    IEnumerator ChangeColorActive()
    {
        if (wdContainTweenScale)
            wdContainTweenScale.PlayForward();
        if (wdContainTweenRotation)
            wdContainTweenRotation.PlayForward();
        if (wdContainTweenPosition)
        {
            wdContainTweenPosition.enabled = false;
            wdContainTweenPosition.ResetToBeginning();
        }
        yield return CoroutineUtil.WaitForUnscaledSeconds(0.375f);

        // In the active look the icon text depends on the mission type; the waiting and completed
        // looks use fixed symbols.
        lbIcon.text = GUIUtils.instance.GetIconKeyFromMission(slot.mission.missionData.mission);
        
        lbIcon.color = GUIUtils.instance.MisionNaranjaBase;
        
        spFill.color = GUIUtils.instance.MisionNaranjaBase;

        spFillCircle.color = GUIUtils.instance.MisionNaranjaBase;
        spFillCircleBorder.color = GUIUtils.instance.MisionNaranjaBorde;
    }
}
