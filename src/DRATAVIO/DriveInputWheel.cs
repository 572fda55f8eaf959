using UnityEngine;

namespace DRATAVIO
{
    /// <summary>
    /// Wheel widget that turns with the drag, is clamped to plus or minus wheelAngleMax degrees,
    /// springs back at speedRotateBack degrees per second once released, and sends a -1..1 value to
    /// DriveInput.
    /// </summary>
    public class DriveInputWheel : MonoBehaviour
    {
        Camera camera;

        public float wheelAngleMax = 500; //this is the max angle that the wheel can be rotated 
        /// <summary>
        /// Sign is the opposite of wheelAngle. With wheelAngleMax 500, a wheelAngle of -250 gives
        /// 0.5.
        /// </summary>
        public float wheelAngleScaledToOne;
        public float speedRotateBack = 1000;


        private UIWidget uiWidget; //the wheel widget
        private Vector3 wheelCenter; //we'll us it to calculate the angle

        private float wheelAngle; //the wheel angle
        private float wheelOldAngle; //the previous wheel angle

        private bool isReset; //flag to know if we already reset the wheel (so we don't have to do it call the reset function twice)



        private bool isPressed;// a small variable to control if the button is pressed

        DriveInput _driveInput;
        public DriveInput driveInput
        {
            get
            {
                // Looked up on first use and cached, so DriveInput may be created after this
                // wheel.
                if (_driveInput == null)
                {
                    _driveInput = FindObjectOfType<DriveInput>();
                }
                return _driveInput;
            }
        }

        void Start()
        {
            uiWidget = GetComponent<UIWidget>();

            camera = UICamera.mainCamera.GetComponent<Camera>();
        }

        void Update()
        {
            // isReset stops resetWheel from running every frame once the wheel has settled at
            // zero.
            if (!isPressed && !isReset)
            { //if the button is released we rotate back the wheel angle
                resetWheel();
            }
        }

        void OnPress(bool isPressed)
        {

            // The centre is taken again on every press, so the widget may move between presses.
            wheelCenter = camera.WorldToScreenPoint(uiWidget.worldCenter);
            log("Widget Center: " + wheelCenter.ToString());


            this.isPressed = isPressed;
            // Vector2.Angle is unsigned (0 to 180 from up), so which side the touch is on is
            // decided later by comparing x with the centre.
            wheelOldAngle = Vector2.Angle(Vector2.up, new Vector3(UICamera.lastTouchPosition.x - wheelCenter.x, UICamera.lastTouchPosition.y - wheelCenter.y, 0)); //calculate the old angle, when the button is first pressed
            isReset = false;

        }

        void OnDrag(Vector2 delta)
        {
            if (isPressed)
            {  //we call our methods if the button is pressed

                doSteeringCalculations();
                doSteeringWidgetRotation();

                driveInput.OnSteeringWheelChangeRotation(wheelAngleScaledToOne);
            }
        }

        void OnDragEnd()
        {
            // Steering drops to zero at once, but the widget still eases back over several frames
            // without sending further values.
            driveInput.OnSteeringWheelChangeRotation(0f);
        }

        #region internal operations

        void doSteeringCalculations()
        {
            var wheelNewAngle = Vector2.Angle(Vector2.up, new Vector3(UICamera.lastTouchPosition.x - wheelCenter.x, UICamera.lastTouchPosition.y - wheelCenter.y, 0));
            //calculate the new angle

            if (Vector2.Distance(
                new Vector2(UICamera.lastTouchPosition.x, UICamera.lastTouchPosition.y),
                new Vector2(wheelCenter.x, wheelCenter.y)) > 10)
            { //this if is to take in count "holes" in the wheel; if we are too close the center, we don't do any angle movement

                // On the right half a growing angle means a clockwise turn, which is a negative z
                // rotation. A move from 30 to 50 degrees there lowers wheelAngle by 20.
                if (UICamera.lastTouchPosition.x > wheelCenter.x)
                {
                    wheelAngle -= wheelNewAngle - wheelOldAngle; //here we just add or subtract the difference between the new and the old angle
                }
                else
                {
                    wheelAngle += wheelNewAngle - wheelOldAngle; //same as above
                }

            }

            // The angle builds up over several turns, so 500 lets the wheel go beyond one and a
            // third turns each way.
            if (wheelAngle > wheelAngleMax)
            {  //here we treat the max angle; we dont want the wheel to rotate more than a specific angle
                wheelAngle = wheelAngleMax;
            }
            else if (wheelAngle < -wheelAngleMax)
            {
                wheelAngle = -wheelAngleMax;
            }

            // This is updated even inside the 10 pixel dead zone, so leaving the zone gives no
            // sudden jump.
            wheelOldAngle = wheelNewAngle; //stores the old angle

            log("Wheel Angle: " + wheelAngle);
        }


        void doSteeringWidgetRotation()
        {
            transform.rotation = Quaternion.Euler(0.0f, 0.0f, wheelAngle); //here we rotate the object in z direction

            if (wheelAngle != 0)
            {
                wheelAngleScaledToOne = -wheelAngle / wheelAngleMax;
            }
            else
            {
                wheelAngleScaledToOne = 0;
            }

            log("Wheel Angle Scale To One: " + wheelAngleScaledToOne);

        }

        void resetWheel()
        {

            // The widget is drawn before each step, so it lags one frame. The else branch draws
            // the final zero pose.
            if (!Mathf.Approximately(0, wheelAngle))
            { //if the angle is not zero yet we'll interpolate it back to zero

                log("Resetting wheel angle: " + wheelAngle);

                doSteeringWidgetRotation();
                // With speedRotateBack at 1000 and 60 fps the step is about 16.7 degrees, so a
                // full 500 returns in about half a second.
                var deltaRot = speedRotateBack * Time.deltaTime; //speed to rotate back

                // If the step would pass zero, the angle snaps to 0, and the next Update takes the
                // else branch and sets isReset.
                if (Mathf.Abs(deltaRot) > Mathf.Abs(wheelAngle))
                {
                    wheelAngle = 0;
                    return;
                }

                if (wheelAngle > 0)
                {
                    wheelAngle -= deltaRot;
                }
                else
                {
                    wheelAngle += deltaRot;
                }
            }
            else
            {
                wheelAngle = 0;
                wheelAngleScaledToOne = 0;
                doSteeringWidgetRotation();
                isReset = true;  //angle is zero and wheel reseted
            }
        }

        #endregion

        #region external operations
        /// <summary>
        /// isReset is left false so the next Update runs resetWheel, which redraws the widget at
        /// zero.
        /// </summary>
        public void reset()
        {
            wheelAngleScaledToOne = 0;
            wheelAngle = 0; //angle is zero
            wheelOldAngle = 0;
            isReset = false;
            isPressed = false; //button is not pressed
        }
        #endregion


        void log(string info)
        {
        }

    }
}
