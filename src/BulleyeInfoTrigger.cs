/*
 * Shows a spawned bulleye in one of two states, driven by the selected car's trunk chronometer.
 * When the trunk can pick and its time left is zero or less, the radar is on and the materials are
 * set to transparency 1. Otherwise the radar is off and the transparency is 0.5. Trunk events
 * switch between these states while the object is enabled. A touch in the pickable state reports
 * the pick to ManagerBulleye and plays an explosion tinted by the reward type.
 */
using UnityEngine;

public class BulleyeInfoTrigger : MonoBehaviour
{
    // bullEye information
    [SerializeField]
    private BulleyeInfo bulleyeInfo;

    // radar element
    private RadarElement radarElement;

    // bulleyes (objects)
    public GameObject GoldBulleye;
    public GameObject SilverBulleye;
    public GameObject BronzeBulleye;

    [SerializeField]
    [Header("Optional")]
    private BreakablePropExplode explosionEffect;

    /// <summary>
    /// Get de radar component to active/desactive
    /// </summary>
    private void Awake() {
        // The RadarElement is looked up on the same GameObject. Both trunk handlers use it
        // directly, so this object is expected to have one.
        this.radarElement = GetComponent<RadarElement>();
    }

    /// <summary>
    /// subscribe to events when the object is enabled
    /// </summary>
    private void OnEnable() {
        CarTrunkChronometer.OnCarTrunkFull += OnCarTrunkFull;
        CarTrunkChronometer.OnCarTrunkAvailable += OnTrunkAvailable;
    }

    /// <summary>
    /// unsubscribe from events when the object is disabled
    /// </summary>
    private void OnDisable() {
        CarTrunkChronometer.OnCarTrunkFull -= OnCarTrunkFull;
        CarTrunkChronometer.OnCarTrunkAvailable -= OnTrunkAvailable;
        if (radarElement != null) {
            radarElement.StopAllCoroutines();
            radarElement.enabled = false;
            radarElement.outOfRange = true;
        }   
    }

    /// <summary>
    /// Load the bulleye
    /// </summary>
    /// <param name="info"></param>
    public void Load(BulleyeInfo info) {
        // Both branches end by showing the model that matches info.type. The branch is chosen with
        // the same trunk test that the event handlers use.
        this.bulleyeInfo = info;
        // check if trunk is full
        if (Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.CanPick() && Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft <= 0)
            OnTrunkAvailable(null);
        else
            OnCarTrunkFull();
    }


    /// <summary>
    /// Deactive radar element, and set the bulleye inside the trunk 
    /// </summary>
    void OnCarTrunkFull() {
        radarElement.outOfRange = true;

        radarElement.enabled = false;

        // All three models are hidden first so that at most one shows. A type of NONE, or any
        // other unmatched type, leaves all of them hidden.
        GoldBulleye.SetActive(false);
        SilverBulleye.SetActive(false);
        BronzeBulleye.SetActive(false);

        // Half transparency goes with the state in which OnTriggerEnter ignores touches.
        Singleton<ManagerBulleye>.instance.SetMaterialsTransparency(0.5f);
        // set the current bulleye available 
        switch (bulleyeInfo.type) {
            case BulleyesRewardType.BRONZE:
                BronzeBulleye.SetActive(true);
                break;
            case BulleyesRewardType.SILVER:
                SilverBulleye.SetActive(true);
                break;
            case BulleyesRewardType.GOLD:
                GoldBulleye.SetActive(true);
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// Activate radar element, and show the current bulleye
    /// </summary>
    void OnTrunkAvailable(CarInfo carInfo) {
        // check if trunk is full
        if (!Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.CanPick() || Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft > 0) {
            return;
        }

        // This point is reached only when the trunk can pick and its time left is zero or less.
        // The availability event alone is not enough to reach it.
        radarElement.outOfRange = false;

		radarElement.enabled = true;

        GoldBulleye.SetActive(false);
        SilverBulleye.SetActive(false);
        BronzeBulleye.SetActive(false);

        Singleton<ManagerBulleye>.instance.SetMaterialsTransparency(1);

        // set the current bulleye available 
        switch (bulleyeInfo.type) {
            case BulleyesRewardType.BRONZE:
                BronzeBulleye.SetActive(true);
                break;
            case BulleyesRewardType.SILVER:
                SilverBulleye.SetActive(true);
                break;
            case BulleyesRewardType.GOLD:
                GoldBulleye.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// A touch counts only when the trunk can pick and its time left is zero or less. Otherwise
    /// nothing changes.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        // check if trunk is full
        if (!Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.CanPick() || Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft > 0) {
            return;
        }

        // ManagerBulleye is told before the object is hidden. Hiding the object runs OnDisable,
        // which drops the trunk handlers and switches the radar off.
        Singleton<ManagerBulleye>.instance.PickedBulleye(bulleyeInfo);
        // deactive the gameobjec
        gameObject.SetActive(false);
        if (explosionEffect) {
            // Each particle setting gets the color for the reward type. A type of NONE leaves the
            // colors as they were.
            for (int i = 0; i < explosionEffect.particles.Length; i++) {
                ParticleVisualsSetting particle = explosionEffect.particles[i];
                switch (bulleyeInfo.type) {
                    case BulleyesRewardType.BRONZE:
                        particle.particleColor = GUIUtils.instance.BulleyeBronce;
                        break;
                    case BulleyesRewardType.SILVER:
                        particle.particleColor = GUIUtils.instance.BulleyeSilver;
                        break;
                    case BulleyesRewardType.GOLD:
                        particle.particleColor = GUIUtils.instance.BulleyeGold;
                        break;
                    default:
                        break;
                }
            }

            explosionEffect.PlayExplosionEffect();
        }

        // Only this component is destroyed after 3 seconds; the GameObject, already inactive, is
        // not.
        Destroy(this, 3);
    }
}
