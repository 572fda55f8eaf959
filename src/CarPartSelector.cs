/*
 * Makes one part of the car in the workshop clickable and holds the camera position used to view
 * that part. Clicks are passed to the workshop GUI controller, together with a click sound.
 * Initialize picks the camera transform that matches carPart from the car dummy's workshop camera
 * data. Enable and Disable switch the cover widget and whether clicks are accepted at the same
 * time.
 */
using UnityEngine;

public class CarPartSelector : MonoBehaviour {

	public CarPart carPart;
	public GUIControllerWorkshop guiControllerWorkshop;
	public Transform cameraPosition;
	public Camera NGUICamera;
	public UIWidget wdButtonCover;

	bool isEnable;
	
	void Start () {
		isEnable=true;
	}
			
	void OnMouseDown() {
		// A click counts only while the NGUI camera exists and is active, this selector is
		// enabled, and RayCastUtil reports no NGUI object under the pointer, so clicks that land
		// on UI don't also select the part.
		if(NGUICamera != null  && isEnable && !RayCastUtil.isNGUIObjectDetected(NGUICamera) && NGUICamera.isActiveAndEnabled) {						
			guiControllerWorkshop.CarPartClicked(this);
			GUIAudioController.instance.PlayAudioClip(GUIAudioClip.neutralClic);
		}		
	}

	public void Initialize(CarDummyInfo dummyInfo){
		if (dummyInfo.carDummyCameraWorkshop != null) {
			// A part other than these three, or a missing position object, leaves cameraPosition
			// as it was.
			switch (carPart) {
				case CarPart.Body:
				if (dummyInfo.carDummyCameraWorkshop.BodyCameraPosition)
					cameraPosition = dummyInfo.carDummyCameraWorkshop.BodyCameraPosition.transform;
					break;
				case CarPart.WindScreen:
				if (dummyInfo.carDummyCameraWorkshop.WindScreenCameraPosition)
					cameraPosition = dummyInfo.carDummyCameraWorkshop.WindScreenCameraPosition.transform;
					break;
				case CarPart.WheelCover:
				if (dummyInfo.carDummyCameraWorkshop.WheelCoverCameraPosition)
					cameraPosition = dummyInfo.carDummyCameraWorkshop.WheelCoverCameraPosition.transform;
					break;
			}
		}
	}

	public void Enable(){
		wdButtonCover.gameObject.SetActive(true);
		isEnable = true;
		}

	public void Disable(){
		wdButtonCover.gameObject.SetActive(false);
		isEnable = false;
	}
}
