/*
 * Reads multi-touch input on a 3D cockpit deck. Horizontal drags tilt a left and a right lever and
 * report their direction as leftValue and rightValue. Vertical swipes step a throttle lever
 * through Speed -1 to 2. Each finger is bound to the lever its touch began on, by a raycast from
 * the main camera and its stored fingerId, so later Moved events are matched per finger. Enabling
 * sets the shared instance, shows the Deck and sets BoatController's isFPSCam; disabling undoes
 * the last two.
 */
using UnityEngine;
using UnityEngine.UI;

public class SteeringController : MonoBehaviour
{
    public Text txtDebug;
    public Transform LeftController;
    public Transform RightController;
    public Transform SpeedController;

    RaycastHit hit;
    Vector2 InitialPos_RC;
    Vector2 NewPos_RC;

    Vector2 InitialPos_LC;
    Vector2 NewPos_LC;

    /// <summary>
    /// Active flags per lever. They are set on touch Began and cleared on Ended, or after a
    /// throttle step.
    /// </summary>
    bool RightCtrl = false;
    bool LeftCtrl = false;
    int LeftID;
    int RightID;

    bool SpeedCtrl = false;
    int SpeedID;
    /// <summary>
    /// Throttle step, kept within -1 to 2 by the swipe handling. OnEnable restores the lever tilt
    /// from it.
    /// </summary>
    public int Speed;

    Vector2 InitialPos_Speed;
    Vector2 NewPos_Speed;

    float diff_LC;
    float diff_RC;
    float diff_Speed;

    /// <summary>
    /// Last drag direction per lever: 1 for left of the touch start, -1 for right, and 0 after
    /// release.
    /// </summary>
    public int leftValue;
    public int rightValue;

    public GameObject Deck;

    public static SteeringController instance;

    private void OnEnable()
    {
        instance = this; 
        // Needs BoatController.instance already assigned, which BoatController's Awake does.
        BoatController.instance.isFPSCam = true;
        Deck.SetActive(true);

        Quaternion Rot = SpeedController.GetChild(0).localRotation;
        // Matches the throttle lever's X tilt to Speed at 25 degrees per step, so -1 gives 0 and 2
        // gives 75. Other values leave the tilt unchanged.
        switch (Speed)
        {
            case -1:
                Rot.eulerAngles = new Vector3(0, Rot.eulerAngles.y, Rot.eulerAngles.z);
                SpeedController.GetChild(0).localRotation = Rot;
                break;
            case 0:
                Rot.eulerAngles = new Vector3(25, Rot.eulerAngles.y, Rot.eulerAngles.z);
                SpeedController.GetChild(0).localRotation = Rot;
                break;
            case 1:
                Rot.eulerAngles = new Vector3(50, Rot.eulerAngles.y, Rot.eulerAngles.z);
                SpeedController.GetChild(0).localRotation = Rot;
                break;
            case 2:
                Rot.eulerAngles = new Vector3(75, Rot.eulerAngles.y, Rot.eulerAngles.z);
                SpeedController.GetChild(0).localRotation = Rot;
                break;
            default:
                break;
        }
    }

    private void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);

            switch (Input.GetTouch(i).phase)
            {
                #region TouchedPhase
                case TouchPhase.Began:
                        {
                        // Only the first collider hit is checked. Its tag picks the lever, and a
                        // later touch on the same lever takes it over.
                        if (Physics.Raycast(ray, out hit))
                        {
                            if (hit.collider.gameObject.tag == "RightController")
                            {
                                InitialPos_RC = Input.GetTouch(i).position;
                                RightID = Input.GetTouch(i).fingerId;
                                RightCtrl = true;
                            }
                            else if (hit.collider.gameObject.tag == "LeftController")
                            {
                                InitialPos_LC = Input.GetTouch(i).position;
                                LeftID = Input.GetTouch(i).fingerId;
                                LeftCtrl = true;
                            }
                            else if (hit.collider.gameObject.tag == "SpeedController")
                            {
                                InitialPos_Speed = Input.GetTouch(i).position;
                                SpeedID = Input.GetTouch(i).fingerId;
                                SpeedCtrl = true;
                            }
                        }
                    }
                    break;
                #endregion
                #region MovedPhase
                case TouchPhase.Moved:
                        {
                        if (RightCtrl)
                        {
                            if (RightID == Input.GetTouch(i).fingerId)
                            {
                                NewPos_RC = Input.GetTouch(i).position;
                                // The offset is measured from where the touch began, not from the
                                // previous event. Holding the finger left of its start keeps
                                // adding 2 degrees per Moved event. For example, start x 300 and
                                // now 280 gives -20: +2 degrees and rightValue 1.
                                diff_RC = NewPos_RC.x - InitialPos_RC.x;

                                if (diff_RC < 0)
                                {
                                    Quaternion Rot = RightController.localRotation;
                                    // Clamp keeps the lever tilt within 0 to 90 degrees.
                                    Rot.eulerAngles = new Vector3(Rot.eulerAngles.x, Rot.eulerAngles.y, Mathf.Clamp(Rot.eulerAngles.z + 2, 0, 90));
                                    RightController.localRotation = Rot;
                                    rightValue = 1;
                                }
                                else if (diff_RC > 0)
                                {
                                    Quaternion Rot = RightController.localRotation;
                                    Rot.eulerAngles = new Vector3(Rot.eulerAngles.x, Rot.eulerAngles.y, Mathf.Clamp(Rot.eulerAngles.z - 2, 0, 90));
                                    RightController.localRotation = Rot;
                                    rightValue = -1;
                                }
                            }
                        }

                        if (LeftCtrl)
                        {
                            if (LeftID == Input.GetTouch(i).fingerId)
                            {
                                // Same scheme as the right lever, writing leftValue.
                                NewPos_LC = Input.GetTouch(i).position;
                                diff_LC = NewPos_LC.x - InitialPos_LC.x;

                                if (diff_LC < 0)
                                {
                                    Quaternion Rot = LeftController.localRotation;
                                    Rot.eulerAngles = new Vector3(Rot.eulerAngles.x, Rot.eulerAngles.y, Mathf.Clamp(Rot.eulerAngles.z + 2, 0, 90));
                                    LeftController.localRotation = Rot;
                                    leftValue = 1;
                                }
                                else if (diff_LC > 0)
                                {
                                    Quaternion Rot = LeftController.localRotation;
                                    Rot.eulerAngles = new Vector3(Rot.eulerAngles.x, Rot.eulerAngles.y, Mathf.Clamp(Rot.eulerAngles.z - 2, 0, 90));
                                    LeftController.localRotation = Rot;
                                    leftValue = -1;
                                }
                            }
                        }

                        if (SpeedCtrl)
                        {
                            if (SpeedID == Input.GetTouch(i).fingerId)
                            {
                                NewPos_Speed = Input.GetTouch(i).position;
                                // A swipe of more than 30 pixels changes Speed by one step and
                                // releases the finger, so each further step needs a new touch. For
                                // example, start y 500 and now 460 gives -40, one step down.
                                diff_Speed = NewPos_Speed.y - InitialPos_Speed.y;

                                // The Speed > -1 and Speed < 2 guards keep Speed within -1 to 2,
                                // and Clamp keeps the tilt within 0 to 75.
                                if (diff_Speed < -30f && Speed > -1)
                                {
                                    Quaternion Rot = SpeedController.GetChild(0).localRotation;
                                    Rot.eulerAngles = new Vector3(Mathf.Clamp(Rot.eulerAngles.x - 25, 0, 75), Rot.eulerAngles.y, Rot.eulerAngles.z);
                                    SpeedController.GetChild(0).localRotation = Rot;
                                    Speed -=1;
                                    SpeedCtrl = false;
                                    diff_Speed = 0;
                                    SpeedID = 0;
                                }
                                if (diff_Speed > 30 && Speed < 2)
                                {
                                    Quaternion Rot = SpeedController.GetChild(0).localRotation;
                                    Rot.eulerAngles = new Vector3(Mathf.Clamp(Rot.eulerAngles.x + 25, 0, 75), Rot.eulerAngles.y, Rot.eulerAngles.z);
                                    SpeedController.GetChild(0).localRotation = Rot;
                                    Speed +=1;
                                    SpeedCtrl = false;
                                    diff_Speed = 0;
                                    SpeedID = 0;
                                }
                            }
                        }
                    }
                    break;
                #endregion
                #region EndedPhase
                case TouchPhase.Canceled:
                case TouchPhase.Ended:
                        {
                            // Any finger lifting, or a cancelled touch, resets both steering levers
                            // to 45 degrees, even if it was the throttle finger.
                            if (SpeedID == Input.GetTouch(i).fingerId)
                            {
                                // Only the throttle's own finger clears SpeedCtrl, so another
                                // finger lifting does not cancel a swipe in progress.
                                SpeedCtrl = false;
                            }
                            LeftCtrl = RightCtrl = false;
                            // leftValue and rightValue read 0 once any finger lifts, so readers
                            // see no turn until a lever is dragged again.
                            LeftID = RightID = leftValue = rightValue = 0;
                            // A fresh rotation built from Euler (0, 0, 45) also zeroes the levers'
                            // X and Y tilt.
                            Quaternion Rot = new Quaternion();
                            Rot.eulerAngles = new Vector3(0, 0, 45);
                            RightController.localRotation = Rot;
                            LeftController.localRotation = Rot;
                        }
                        break;
                #endregion
            }
        }
    }

    private void OnDisable()
    {
        Deck.SetActive(false);
        BoatController.instance.isFPSCam = false;
    }
}
