using UnityEngine;

/// <summary>
/// Drives the game camera each frame after movement. Field of view follows the ball's distance, and
/// position and yaw follow the player along x. On a court, height, distance and pitch ease toward
/// the court's values. When the court changes, it picks a random curve shader target between the
/// court's min and max and blends to it while the court's animation time runs from 0 to 1, easing
/// the field of view toward runningFOV as it does. A missing ball, player, court or sky is found by
/// scene lookup, so a reference may take a frame to take effect.
/// </summary>
public class GameCameraBehaviour : MonoBehaviour
{
    public BallController ball;
    public PlayerController character;
    public GameCourt court;
    public GameObject Sky;

    private Vector3 lastPosition;

    public float distance;
    public float maxBallDistance;
    public float minBallDistance;
    public float maxFOV;
    public float minFOV;
    public float runningFOV;
    /// <summary>
    /// Returns zero until a court is known, so random picks made without one land at zero.
    /// </summary>
    public Vector3 minCurveShaderValues { 
        get
        {
            if (court != null)
            {
                return court.minCurveShaderValues;
            }
            return Vector3.zero;
        } 
    }
    public Vector3 maxCurveShaderValues
    {
        get
        {
            if (court != null)
            {
                return court.maxCurveShaderValues;
            }
            return Vector3.zero;
        }
    }

    private CurveShaderValues curve;

    private Vector3 nextCurve;
    private Vector3 startCurve;

    private bool animating;

    void LateUpdate()
    {       

        if (ball == null)
        {
            ball = UnityEngine.Object.FindObjectOfType<BallController>();
        }
        else
        {
            distance = Vector3.Distance(transform.position, ball.transform.position);
            // Divides the distance beyond minBallDistance by maxBallDistance itself. For example,
            // min 5, max 25 and distance 15 give 0.4, and Mathf.Lerp clamps results outside 0..1.
            float scale = (distance - minBallDistance) / (maxBallDistance);

            // Multiplying by deltaTime*5 moves the field of view part of the way each frame, so it
            // reaches the target gradually.
            GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, Mathf.Lerp(minFOV, maxFOV, scale), Time.deltaTime * 5);

            if (!animating)
            {
            }
        }

        if (character == null)
        {
            character = UnityEngine.Object.FindObjectOfType<PlayerController>();
        }
        else
        {
            // Only x follows the player; y and z keep their values. Yaw is set to x+180 degrees,
            // so moving sideways also turns the camera.
            transform.position = Vector3.Lerp(transform.position, new Vector3(character.transform.position.x, transform.position.y, transform.position.z), Time.deltaTime);
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.position.x + 180, 0);
        }

        // GameManager is looked up every frame for this comparison. When currentCourt changes, the
        // curve blend restarts from the present curve parameters, and court positioning waits
        // until the next frame.
        if (court == null || court != UnityEngine.Object.FindObjectOfType<GameManager>().currentCourt)
        {
            court = UnityEngine.Object.FindObjectOfType<GameManager>().currentCourt;
            curve = GetComponent<CurveShaderValues>();
            startCurve = curve.curveParameters;
            nextCurve = curve.curveParameters;
            // Only x and y of the curve target are randomized; z keeps the current value.
            nextCurve.x = Random.Range(minCurveShaderValues.x, maxCurveShaderValues.x);
            nextCurve.y = Random.Range(minCurveShaderValues.y, maxCurveShaderValues.y);
        }
        else
        {
            // A cameraDistance of 0 is treated as unset and falls back to 20.
            transform.position = Vector3.Lerp(transform.position, new Vector3(character.transform.position.x, court.cameraHeight, court.cameraDistance != 0 ? court.cameraDistance :  20), Time.deltaTime);

            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(court.cameraAngle, transform.position.x + 180, 0), Time.deltaTime);


            //animatin restart curve
            if (court.animationTimeNormalized < 1)
            {
                // While the court animation runs, the curve moves linearly from start to target,
                // e.g. halfway at 0.5. After it reaches 1, the last value set stays.
                curve.curveParameters = Vector3.Lerp(startCurve, nextCurve, court.animationTimeNormalized);
                animating = true;

                // This pull toward runningFOV runs after the distance-based one above, so during
                // the animation the two blend.
                GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, runningFOV, Time.deltaTime * 5);
            }
            else
            {
                animating = false;
            }            

            //animations restart sky
            if (Sky == null)
            {
                // Searched by name each frame until a Sky object is found.
                Sky = GameObject.Find("Sky");
            }
            else
            {
                // Sky scale on x and y comes from the court; z stays as it is.
                Sky.transform.localScale = new Vector3(court.skyScale, court.skyScale, Sky.transform.localScale.z);
                Sky.transform.localPosition = court.skyOffsetPosition;
            }
        }
    }
}
