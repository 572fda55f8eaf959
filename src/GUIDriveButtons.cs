/*
 * Turns on-screen touch buttons into driving input for the scene's vehicle input controller, with
 * each button set up through carFeature. Start caches the controller from Scene2GameLogic, so the
 * input methods need Start to have run. Press events drive gas, brake, handbrake and left or right
 * steering, with full values on press and zero on release, and also play forward or reverse tweens
 * as visual feedback. Clicks reach only the camera feature, and a steering wheel feeds a clamped
 * value through OnSteeringWheelChangeRotation.
 */
using UnityEngine;

public class GUIDriveButtons : MonoBehaviour
{

    private VehicleAxesInput currentCarInputController;

    /// <summary>
    /// This class acts only on GAS, BRAKES, HANDBRAKE, DIR_LEFT, DIR_RIGHT, NEXT_CAMERA and
    /// DIR_WHEEL; the other values produce no input here.
    /// </summary>
    public enum CarFeature
    {
        GAS,
        BRAKES,
        DIR_LEFT,
        DIR_RIGHT,
        HANDBRAKE,
        NEXT_CAMERA,
        RESET_CAR,
        ABS,
        TC,
        ESP,
        PAUSE,
        REPAIR,
        DIR_WHEEL
    }

    public CarFeature carFeature;

    //Maquillaje
    [Header("Controles de direccion")]
    public UILabel controllerRing;
    public UISprite controllerShadow;

    [Header("Pedales")]
    public UISprite treadleShadow;

    void Start()
    {
        currentCarInputController = Scene2GameLogic.instance.vehicleAxesInput;
    }

    /// <summary>
    /// Called with true when the button goes down and false when it is released, so each feature
    /// sets its input and then clears it.
    /// </summary>
    void OnPress(bool isPressed)
    {
        switch (carFeature)
        {
            case CarFeature.GAS:
                Gas(isPressed);
                TreadleButtonPressed(isPressed);
                break;
            case CarFeature.BRAKES:
                Brake(isPressed);
                TreadleButtonPressed(isPressed);
                break;
            case CarFeature.HANDBRAKE:
                Handbrake(isPressed);
                break;
            case CarFeature.DIR_LEFT:
                DirLeft(isPressed);
                ControlButtonPressed(isPressed);
                break;
            case CarFeature.DIR_RIGHT:
                DirRight(isPressed);
                ControlButtonPressed(isPressed);
                break;
        }
    }

    void OnClick()
    {
        switch (carFeature)
        {
            case CarFeature.NEXT_CAMERA:
                NextCamera();
                break;
        }
    }

    /// <summary>
    /// Press plays the tweens forward and release plays them in reverse; an assigned ring or shadow
    /// must carry a TweenColor, while a TweenScale on this object is optional.
    /// </summary>
    public void ControlButtonPressed(bool isPressed)
    {
        if (isPressed)
        {
            if (controllerRing != null)
            {
                controllerRing.GetComponent<TweenColor>().PlayForward();
            }
            if (controllerShadow != null)
            {
                controllerShadow.GetComponent<TweenColor>().PlayForward();
            }
            if (GetComponent<TweenScale>() != null)
            {
                GetComponent<TweenScale>().PlayForward();
            }
        }
        else
        {
            if (controllerRing != null)
            {
                controllerRing.GetComponent<TweenColor>().PlayReverse();
            }
            if (controllerShadow != null)
            {
                controllerShadow.GetComponent<TweenColor>().PlayReverse();
            }
            if (GetComponent<TweenScale>() != null)
            {
                GetComponent<TweenScale>().PlayReverse();
            }

        }
    }

    private void TreadleButtonPressed(bool isPressed)
    {
        if (isPressed)
        {
            if (treadleShadow != null)
            {
                treadleShadow.GetComponent<TweenColor>().PlayForward();
            }
            if (GetComponent<TweenScale>() != null)
            {
                GetComponent<TweenScale>().PlayForward();
            }
        }
        else
        {
            if (treadleShadow != null)
            {
                treadleShadow.GetComponent<TweenColor>().PlayReverse();
            }
            if (GetComponent<TweenScale>() != null)
            {
                GetComponent<TweenScale>().PlayReverse();
            }
        }
    }

    public void OnSteeringWheelChangeRotation(float steer)
    {
        if (carFeature == CarFeature.DIR_WHEEL)
        {
            // For example, 1.7 becomes 1 and -0.4 passes unchanged; DirChange clamps the value
            // again.
            float aux = Mathf.Clamp(steer, -1, 1);
            DirChange(aux);
        }
    }

    #region CAR_INPUT

    /// <summary>
    /// Touch input is reset before the block flag is set; UnblockInputs only clears the flag and
    /// does not restore earlier values.
    /// </summary>
    public void BlockInputs()
    {
        currentCarInputController.ResetAllTouchInput();
        currentCarInputController.inputsAreBlocked = true;

    }

    public void UnblockInputs()
    {
        currentCarInputController.inputsAreBlocked = false;
    }

    public void Gas(bool isPressed)
    {
        if (isPressed)
        {
            // The pedals are on or off: 1 while held, 0 after release.
            currentCarInputController.Gas(1);

        }
        else
        {
            currentCarInputController.Gas(0);
        }
    }

    public void Brake(bool isPressed)
    {
        if (isPressed)
        {
            currentCarInputController.Brake(1);
        }
        else
        {
            currentCarInputController.Brake(0);
        }
    }

    public void Handbrake(bool isPressed)
    {
        if (isPressed)
        {
            currentCarInputController.Handbrake(1);
        }
        else
        {
            currentCarInputController.Handbrake(0);
        }
    }

    public void DirChange(float steer)
    {
        float aux = Mathf.Clamp(steer, -1, 1);
        currentCarInputController.SetDir(aux);
    }

    /// <summary>
    /// Both direction buttons set 0 on release, so releasing one while the other is still held also
    /// centers the steering.
    /// </summary>
    public void DirLeft(bool isPressed)
    {
        if (isPressed)
        {
            currentCarInputController.SetDir(-1);
        }
        else
        {
            currentCarInputController.SetDir(0);
        }
    }

    public void DirRight(bool isPressed)
    {
        if (isPressed)
        {
            currentCarInputController.SetDir(1);
        }
        else
        {
            currentCarInputController.SetDir(0);
        }
    }

    #endregion CAR_INPUT

    #region CAMERA_CONTROLS

    public void NextCamera()
    {
    }
    #endregion
}
