using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{

    public Transform target;

    //                           Adjust the subject's height         Zoom out distance
    public float height = 20.0f, distance = 20.0f;

    float heightWanted, distanceWanted;
    Vector3 zoomResult;
    Quaternion rotationResult;
    Vector3 targetAdjustedPosition;

    public Vector3 offset;
    bool Once;

    //                                 Zoom distance limits      Adjust panning speed
    public float min = 10.0f, max = 60.0f, rotateSpeed = 1.0f;
    public float zoomStep = 30.0f;
    public float zoomSpeed = 5.0f;

    public bool doRotate = false; // Enables panning toward the target's heading

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Recomputed every frame so height and distance edits in the inspector take effect live.
        heightWanted = height;
        distanceWanted = distance;
        zoomResult = new Vector3(0.0f, height, -distance);

        // Camera will not follow if there is no target
        if (!target)
        {
            return;
        }

        // Panning
        if (doRotate)
        {
            // Angles are lerped with LerpAngle so passing 0/360 degrees does not spin the camera
            // the long way.
            float yAxisCamAngle = transform.eulerAngles.y;           // Camera's current y-axis angle
            float wantedYAxisCamRotation = target.eulerAngles.y;     // Target's y-axis rotation
            yAxisCamAngle = Mathf.LerpAngle(yAxisCamAngle, wantedYAxisCamRotation, rotateSpeed * Time.deltaTime);
            rotationResult = Quaternion.Euler(0, yAxisCamAngle, 0);
        }

        // Target following: offset from the target by the panning rotation and zoom values
        targetAdjustedPosition = rotationResult * zoomResult;
        // LateUpdate runs after the target has moved this frame, so the camera does not lag a
        // frame.
        transform.position = target.position + targetAdjustedPosition;
    }
}
