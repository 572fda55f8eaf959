/*
 * Keeps one traffic spawner in front of the selected car during free mode, and detaches and hides
 * it in challenge mode. It reacts to mode events that are subscribed only while this component is
 * enabled. Awake sets the car count from the quality setting and enables the spawner at once.
 */
using UnityEngine;
using System.Collections;

public class TrafficLauncher : MonoBehaviour {
	const int TRAFFIC_AMOUNT_HIGH = 4;
	const int TRAFFIC_AMOUNT_LOW = 2;
	public TSTrafficSpawner trafficSpawnerLow;
	Vector3 resetPosition;
	public float zOffsetPositionForSpawner=40;

	void Awake () {
		Initialize ();
	}

	void OnEnable () {
		Scene2GameLogic.OnChallengeModeEnter += Scene2GameLogic_OnChallengeModeEnter;
		Scene2GameLogic.OnFreeModeEnter += Scene2GameLogic_OnFreeModeEnter;
	}

	void OnDisable() {
		Scene2GameLogic.OnChallengeModeEnter -= Scene2GameLogic_OnChallengeModeEnter;
		Scene2GameLogic.OnFreeModeEnter -= Scene2GameLogic_OnFreeModeEnter;
	}

	void Scene2GameLogic_OnFreeModeEnter () {
		EnableSpawner ();// aparece el spawn de trafico
	}

	void Scene2GameLogic_OnChallengeModeEnter () {
		DisableSpawner();// desaparece el spawn de trafico
	}





	void Initialize () {
		// Read before any reparenting so that DisableSpawner can return the spawner to this
		// position.
		resetPosition = trafficSpawnerLow.unusedCarsPosition;
		trafficSpawnerLow.amount = Singleton<ManagerPlayerSettigns>.instance.numeroCochesTrafico;
		// The count from settings is overwritten in both branches: LOW quality gets 4 cars and any
		// other quality gets 2.
		if (Singleton<ManagerPlayerSettigns>.instance.quality == Quality.LOW) {
			trafficSpawnerLow.amount = TRAFFIC_AMOUNT_HIGH;
			trafficSpawnerLow.totalAmountOfCars = TRAFFIC_AMOUNT_HIGH;
			EnableSpawner ();
		} else {
			trafficSpawnerLow.amount = TRAFFIC_AMOUNT_LOW;
			trafficSpawnerLow.totalAmountOfCars = TRAFFIC_AMOUNT_LOW;
			EnableSpawner ();
		}
	}

	public void DisableSpawner() {
		if (trafficSpawnerLow != null) {
			// With no parent, the local values below are world values, and the object is
			// deactivated one second later by the coroutine.
			trafficSpawnerLow.transform.parent= null;
			trafficSpawnerLow.transform.localPosition = resetPosition;
			trafficSpawnerLow.transform.localScale = Vector3.one;
			trafficSpawnerLow.transform.localEulerAngles = Vector3.zero;
			StartCoroutine (DisableSpawnerCoroutine (1, false));
		}
	}

	public void EnableSpawner() {
		if (trafficSpawnerLow != null) {
			// Registers this launcher on the selected car's status each time the spawner is
			// enabled.
			Singleton<ManagerCarLoader>.instance.selectedCarStatus.trafficLauncher=this;
			trafficSpawnerLow.enabled = true;
			trafficSpawnerLow.transform.gameObject.SetActive (true);
			Transform parentReference = Singleton<ManagerCarLoader>.instance.selectedCarStatus.cameraReference.transform;
			trafficSpawnerLow.transform.parent=parentReference;
			// The spawner sits zOffsetPositionForSpawner units (40 by default) ahead along the
			// camera reference's local z, with identity scale and rotation.
			trafficSpawnerLow.transform.localPosition=new Vector3(0,0,zOffsetPositionForSpawner);
			trafficSpawnerLow.transform.localScale = Vector3.one;
			trafficSpawnerLow.transform.localEulerAngles = Vector3.zero;
		}
	}

	/// <summary>
	/// Places the spawner the same way as EnableSpawner, but under a parent chosen by the caller
	/// and without registering on the car status.
	/// </summary>
	public void RepositionSpawner(Transform parent){
		if (trafficSpawnerLow != null) {
			trafficSpawnerLow.enabled = true;
			trafficSpawnerLow.transform.gameObject.SetActive (true);
			Transform parentReference = parent;
			trafficSpawnerLow.transform.parent=parentReference;
			trafficSpawnerLow.transform.localPosition=new Vector3(0,0,zOffsetPositionForSpawner);
			trafficSpawnerLow.transform.localScale = Vector3.one;
			trafficSpawnerLow.transform.localEulerAngles = Vector3.zero;
		}
	}

	IEnumerator DisableSpawnerCoroutine(float seconds, bool active) {
		// WaitForSeconds uses scaled time, so the deactivation is delayed while timeScale is 0.
		yield return new WaitForSeconds(seconds);
		trafficSpawnerLow.gameObject.SetActive (active);
	}
}
