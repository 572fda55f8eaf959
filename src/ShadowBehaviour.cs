using UnityEngine;

[System.Serializable]
public class ShadowBehaviour : MonoBehaviour {
    public VehicleParent vp;

    [Header("HEIGHT CONTROL")]
    [Tooltip("Mask for which objects will be checked in between the camera and target vehicle")] public LayerMask castMask;//which objects out in the world should we check for? probably limit this to just roads
    public Transform lineCastOrigin;//the center cast origin, not necessarily the same as the shadows transform position in case of extreme vehicle angles
    public Transform lineCastMaxReach;//this object's end point, decides how close/far away it can reach
    public Transform shadowTransform;
    Vector3 defaultLocalPosition;//shadows default local position, to be reset to if the lineCast fails

    [Header("SHADOW ALPHA")]
    public MeshRenderer shadow;
    public Color originalColor;//by default gets the color from the MeshRenderer automatically, but can be changed manually
    Color tempColor;//this is the one that is changed at runtime to fade it in and out instead, necessary since we cant change it via sharedMaterial every single time

    [Header("SHADOW Y SIZE")]
    public bool checkHeightDiference = true;
    public float minHeightDiference = 0.09f;//the minimum height of one side against the other required for adjusting the shadow's Y location
    public Transform leftLineCastOrigin;//left cast starting pos
    public Transform rightLineCastOrigin;//right cast starting pos
    public Transform leftLineCastEnd;//left cast end pos, here to have an extra bit of check control via the inspector in the editor
    public Transform rightLineCastEnd;//right cast end pos
    RaycastHit leftHit;//info from the left raycast
    RaycastHit rightHit;//info from the right raycast
    bool leftCheck;//true if we hit something with those
    bool rightCheck;
    float leftDistance;// the distance between the left ray origin and where it hit the ground, used for checking which ray is closer and adjusting the shadow to fit it
    float rightDistance;//same as above, for the right ray
    RaycastHit hit;//info from the center raycast, this is the main one that is always used.
    float pointsMaxDistance;//straightforward, calculates the magnitude on startup since this will never, ever, change
    float currentDistance;//gets continously calculated on fixedupdate based on where the shadow located currently
    float lerpValue;//idea is to lerp the shadows size depending on how far away the ray is from the vehicle
    float shadowYscaleMagnitude;
    float leftHeightDiference;
    float rightHeightDiference;//these 2 are mostly useful for yt vids
    float sidesHeightDiference;//how much height difference there are between the left and right in relation with the center
    Vector3 shadowPositionBuffer;//size buffer, I'm going to eventually end up using vectors as buffers on all my codes...

    //and this is the last one for alpha changing
    public float alphaDelta = 1;
    float alphaDeltaShow = 2;

    //happens once on startup
    public void Start()
    {
        if (originalColor == Color.clear)
        {
            originalColor = shadow.sharedMaterial.GetColor("_TintColor");
        }
        // tempColor starts from originalColor, and after this only its alpha changes.
        tempColor = originalColor;
        // Stored once as the place the shadow goes back to when the center cast misses.
        defaultLocalPosition = shadowTransform.localPosition;

    }

    //main points for all calculations
    void FixedUpdate()
    {
        // Recomputed every step so inspector changes to alphaDelta take effect, and showing is
        // always twice as fast as hiding. With 1, fading out an alpha of 0.5 takes 0.5 s and
        // fading it back in takes 0.25 s.
        alphaDeltaShow = 2 * alphaDelta;

        //fades out and in on bulletrigidbody behaviour's grounded wheels calculation for better reallism, less weird levitation and so forth
        if (vp != null)
        {
            // No grounded wheels fades out and all wheels grounded fades in. Partly grounded
            // leaves the alpha where it is.
            if (vp.groundedWheels < 1)
            {
                tempColor.a -= alphaDelta * Time.fixedDeltaTime;
                if (tempColor.a < 0)
                {
                    tempColor.a = 0;
                }
                // Going through sharedMaterial changes the tint for every renderer that uses this
                // material.
                shadow.sharedMaterial.SetColor("_TintColor", tempColor);
            }
            else if (vp.groundedWheels >= vp.wheels.Length)
            {
                shadowTransform.gameObject.SetActive(true);//re-enables it in case the lineCast wasnt able to find any objects before
                tempColor.a += alphaDeltaShow * Time.fixedDeltaTime;
                // The fade-in stops at the original alpha and never goes above it.
                if (tempColor.a > originalColor.a)
                {
                    tempColor.a = originalColor.a;
                }
                shadow.sharedMaterial.SetColor("_TintColor", tempColor);
            }
        }


        //height control
        //line cast from the bottom of the vehicle to its back wheels and see if/where we hit, center
        if (Physics.Linecast(lineCastOrigin.position, lineCastMaxReach.position, out hit, castMask))
        {
            // hit.point is a world position, and the side checks below can only replace its y.
            shadowPositionBuffer = hit.point;
            //need to make sure that the subtraction of the distance between the top position and its center is equal to 1
            pointsMaxDistance = Vector3.Distance(defaultLocalPosition, lineCastMaxReach.localPosition);//baseline, remains fixed
            // Measured from where the previous step left the shadow, because it is only moved
            // further down. InverseLerp clamps to 0..1 and x and z scale become 1 minus it: with
            // pointsMaxDistance 2 and currentDistance 0.5 the value is 0.25, giving a scale of
            // 0.75.
            currentDistance = Vector3.Distance(defaultLocalPosition, shadowTransform.localPosition);//from the shadows current local position
            //the closer they are, the 0
            lerpValue = Mathf.InverseLerp(0, pointsMaxDistance, currentDistance);

            //before anything, since Inverse Lerp doenst work between 1 and 0
            shadowYscaleMagnitude = 1;


            //if enabled
            if (checkHeightDiference)
            {
                // LEFT
                leftCheck = Physics.Linecast(leftLineCastOrigin.position, leftLineCastEnd.position, out leftHit, castMask);
                // RIGHT
                rightCheck = Physics.Linecast(rightLineCastOrigin.position, rightLineCastEnd.position, out rightHit, castMask);

                //checks both just to be safe, if there is a lineCast on the middle there has to be one on each side, too
                //also epxlains my theory behind that the smallest value, the higher one in the y axis, should be the one with the shadow attached
                if (leftCheck && rightCheck)
                {

                    // With the center at 0, a left hit at 0.2 and a right hit at 0.05 give a side
                    // difference of 0.15. That is above the default 0.09, so the shadow takes the
                    // left height of 0.2.
                    leftHeightDiference = Mathf.Abs(hit.point.y - leftHit.point.y);
                    rightHeightDiference = Mathf.Abs(hit.point.y - rightHit.point.y);
                    //makes it so if theres a small height difference it stays, otherwise its moved to the others, straight measurement between them is rougth when steering, for example
                    sidesHeightDiference = Mathf.Abs(Mathf.Abs(leftHit.point.y - hit.point.y) - Mathf.Abs(rightHit.point.y - hit.point.y));
                    //leftdistance and rightdistance stuff was effectively useless for the shadow stuff, just here for yt vids

                    //practically the main += part is to add the differences in height for each thing, doesnt matter if uneven. the smaller one out of this 3 has the 
                    //center lineCast, where the shadow is at

                    //only if theres enough height difference, otherwise its just unnecessary computing time
                    //math is simple, its basically to see what side is taller and by how much. we move the shadow to the taller one
                    //then the main +=/-= applies, where if its higher, it subtracts, if its lower, it adds.
                    if (leftHit.point.y > hit.point.y && sidesHeightDiference > minHeightDiference)
                    {
                        // Left is tested first, so when both sides are higher than the center and
                        // the gap passes the threshold, the left height wins.
                        shadowPositionBuffer.y = leftHit.point.y;

                    }
                    else if (rightHit.point.y > hit.point.y && sidesHeightDiference > minHeightDiference)
                    {
                        shadowPositionBuffer.y = rightHit.point.y;
                    }
                }
            }
            //we simply take the existing y based on what we calculated before and assign it as the vectors position
            //we move the shadow on the center due to the previous steps, points, center and shadow position
            shadowTransform.position = shadowPositionBuffer;
            //we use a vector because the Y axis thickness is unique to every single vehicle
            shadowTransform.localScale = new Vector3(1 - lerpValue, shadowYscaleMagnitude, 1 - lerpValue);
        }
        else
        {
            //if it cant find anything and we were withing the distance check, disable it, moves it back to index zero, disables it only until it finds something again
            //balances fluid levitation and more realistic jumping out of ramps, since you fall back to the ground slowly (and the other stuff as well)
            shadowTransform.gameObject.SetActive(false);
            // The shadow is only reactivated in the all-wheels-grounded branch above, so with vp
            // unset it stays hidden after a miss.
            shadowTransform.localPosition = defaultLocalPosition;
        }
    }
}
