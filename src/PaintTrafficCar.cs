/*
 * Paints a traffic car, each time it is enabled, with a random material from the scene's
 * TrafficCarPaintsPool chosen by vehicle type, applied to every listed renderer.
 */
using UnityEngine;

public class PaintTrafficCar : MonoBehaviour {

	public Renderer[] carRenderer;

	public Material selectedMaterial;
	
	private DRATAVIOInputGetTrafficAILow vehicle;

	private TrafficCarPaintsPool paintsPool;

	private void Start(){
		if (vehicle == null) {

			vehicle = GetComponent<DRATAVIOInputGetTrafficAILow> ();	
		}

		if (paintsPool == null) {
			
			paintsPool = FindObjectOfType<TrafficCarPaintsPool> ();
		}


	}


	private void OnEnable(){
		Initialice();
	}

	private void OnDisable(){




	}


	/// <summary>
	/// OnEnable runs before Start on first activation, so both lookups are repeated here to have
	/// the references before painting.
	/// </summary>
	private void Initialice(){

		if (vehicle == null) {
			
			vehicle = GetComponent<DRATAVIOInputGetTrafficAILow> ();	
		}
		
		if (paintsPool == null) {
			
			paintsPool = FindObjectOfType<TrafficCarPaintsPool> ();
		}


		ApplyPaintToTrafficCar();

	}

	public void ApplyPaintToTrafficCar(){
		
		selectedMaterial = paintsPool.GetRandomTrafficCarPaint (vehicle.typeOfVehicle);

		for (int i=0; i<carRenderer.Length; i++) {
			
			carRenderer [i].material = selectedMaterial;

		}

	}

}
