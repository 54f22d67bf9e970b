/*
 * Drives the player ferry's Rigidbody from GameManager's speed slider and a signed turn direction.
 * Each physics step does the following: a positive slider pushes forward, zero coasts, and a
 * negative slider or the Vertical axis reverses. The MoveForward flag makes the boat nearly stop
 * before it changes direction. Per-gear speed caps apply an opposing push. Arrival takes two
 * steps: a Destination trigger sets Dest, and FixedUpdate completes it once the boat has slowed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controller for the ferry, sets the way it is controlled in the scene. Input for the boat is directed to this script, either via touch or mouse clicks.
/// </summary>
public class BoatController : MonoBehaviour
{

    public float MaximumForce = 10.0f;
    public float BackwardForce = 10.0f;
    public float SlowDownRate = 0.3f;
    public float SteeringAmount = 0.115f;

    public float FirstGearLimit = 50f;
    public float SecondGearLimit = 100f;

    private Rigidbody rb;
    private float lateralSpeed;

    public bool isSteering = false;
    public int direction = 0;

    private bool SwitchControll = false;
    public Text txtSpeed;
    public GameObject Slider;
    private float force = 0.0f;
    public float SliderValue;
    private bool MoveForward = false;

    public Slider leftSlider;
    public Slider rightSlider;

    public float TurningForce;

    public bool isFPSCam;

    public int RepCollected;

    public GameObject TrailParticle_Front;
    public GameObject TrailParticle_Back;

    /// <summary>
    /// Set in Awake, so other scripts can use it from their OnEnable or Start.
    /// </summary>
    public static BoatController instance;

    /// <summary>
    /// Set on entering a Destination trigger, here or from RescueShipController. FixedUpdate
    /// finishes the arrival once speed is at most 2.
    /// </summary>
    public bool Dest = false;

    #region Unity Functions
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        rb = GetComponent<Rigidbody>();

        // Replaces any Inspector value with GameManager's speed slider and zeroes it, so the boat
        // starts in the coasting branch.
        Slider = GameManager.instance.SpeedController;

        Slider.GetComponent<Slider>().value = 0;
        SliderValue = Slider.GetComponent<Slider>().value;
    }

    private void Update()
    {
        GameManager.instance.DisplaySpeed(rb.velocity.magnitude);
    }
    void FixedUpdate()
    {
        if (Slider.GetComponent<Slider>().value > 0)
        {
            // Still moving in reverse: brake with Lerp until speed is at most 0.5, then switch to
            // forward and swap the wake particles. With SlowDownRate 0.3 and a 0.02 s step, each
            // step removes 0.6% of the velocity.
            if (!MoveForward)
            {
                rb.velocity = Vector3.Lerp(rb.velocity, Vector3.zero, SlowDownRate * Time.deltaTime);
                if (rb.velocity.magnitude <= 0.5f)
                {
                    MoveForward = true;
                    TrailParticle_Front.GetComponent<ParticleSystem>().Play();
                    TrailParticle_Back.GetComponent<ParticleSystem>().Stop();
                }
            }
            else
            {
                SliderValue = Slider.GetComponent<Slider>().value;
                // force already contains MaximumForce, and the push multiplies by it again, so
                // thrust scales with its square. For example, MaximumForce 10 with value 1 of
                // maxValue 2 gives force 5 and a push of 50 * deltaTime.
                force = MaximumForce * SliderValue / Slider.GetComponent<Slider>().maxValue;
                rb.AddForce(transform.forward * MaximumForce * force * Time.deltaTime);

                // Points the horizontal speed along the current heading and keeps y, so turning
                // the hull turns the motion without sideways drift.
                lateralSpeed = new Vector2(rb.velocity.x, rb.velocity.z).magnitude;
                Vector3 xzVel = rb.velocity;
                xzVel.x = transform.forward.x * lateralSpeed;
                xzVel.z = transform.forward.z * lateralSpeed;
                rb.velocity = xzVel;

                MoveForward = true;
            }
        }

        // Speed caps: a SliderValue up to 1 is held at FirstGearLimit and one above 1 at
        // SecondGearLimit, by an opposing push. More than 0.1 past the first limit, the push
        // doubles. SliderValue is only refreshed while thrusting, so here it can hold an earlier
        // value.
        if ((SliderValue > 0 && SliderValue <= 1) && (rb.velocity.magnitude >= FirstGearLimit))
        {
            if (rb.velocity.magnitude > FirstGearLimit + 0.1f)
            {
                force = MaximumForce * SliderValue / Slider.GetComponent<Slider>().maxValue;
                rb.AddForce(-transform.forward * MaximumForce * force * Time.deltaTime * 2);
            }
            else
            {
                force = MaximumForce * SliderValue / Slider.GetComponent<Slider>().maxValue;
                rb.AddForce(-transform.forward * MaximumForce * force * Time.deltaTime);
            }

        }
        else if ((SliderValue > 1) && (rb.velocity.magnitude >= SecondGearLimit))
        {
            force = MaximumForce * SliderValue / Slider.GetComponent<Slider>().maxValue;
            rb.AddForce(-transform.forward * MaximumForce * force * Time.deltaTime);
        }

        if (Slider.GetComponent<Slider>().value == 0)
        {
            rb.velocity = Vector3.Lerp(rb.velocity, Vector3.zero, SlowDownRate * Time.deltaTime);
            TrailParticle_Front.GetComponent<ParticleSystem>().Stop();
            TrailParticle_Back.GetComponent<ParticleSystem>().Stop();
        }

        // Reverse first brakes to at most 0.5 and flips MoveForward, then thrusts. A negative
        // slider value makes force negative, so forward times force points astern.
        if (Slider.GetComponent<Slider>().value < 0 || Input.GetAxis("Vertical") < 0)
        {
            if (MoveForward)
            {
                TrailParticle_Front.GetComponent<ParticleSystem>().Play();
                rb.velocity = Vector3.Lerp(rb.velocity, Vector3.zero, SlowDownRate * Time.deltaTime);
                if (rb.velocity.magnitude <= 0.5f)
                {
                    MoveForward = false;
                    TrailParticle_Front.GetComponent<ParticleSystem>().Stop();
                    TrailParticle_Back.GetComponent<ParticleSystem>().Play();
                }
            }
            else
            {
                SliderValue = Slider.GetComponent<Slider>().value;
                force = BackwardForce * SliderValue / Slider.GetComponent<Slider>().maxValue;
                rb.AddForce(transform.forward * BackwardForce * force * Time.deltaTime);
                lateralSpeed = new Vector2(rb.velocity.x, rb.velocity.z).magnitude;
                Vector3 xzVel = rb.velocity;
                xzVel.x = -transform.forward.x * lateralSpeed;
                xzVel.z = -transform.forward.z * lateralSpeed;
                rb.velocity = xzVel;
            }
            // In reverse SliderValue is negative, so this push points forward and opposes the
            // backward motion.
            if (rb.velocity.magnitude >= FirstGearLimit)
            {
                force = MaximumForce * SliderValue / Slider.GetComponent<Slider>().maxValue;
                rb.AddForce(-transform.forward * MaximumForce * force * Time.deltaTime);
            }
        }

        // The sign of direction picks the turn side. Angular speed is capped at 0.3 rad/s while
        // turning and eases toward zero otherwise.
        if (direction != 0)
        {
            rb.AddTorque(transform.up * TurningForce * 2 * Time.deltaTime * direction);
            rb.maxAngularVelocity = 0.3f;
        }
        else if (direction == 0)
        {
            rb.angularVelocity = Vector3.Lerp(rb.angularVelocity, Vector3.zero, 0.5f * Time.deltaTime);
        }

        if (Dest)
        {
            // Arrival completes only once the boat has slowed to 2 or less while still in the
            // zone. Meanwhile isnihealth stays set and blocks obstacle damage.
            if (rb.velocity.magnitude <= 2)
            {
                GameManager.instance.isnihealth = true;
                Audio_Controller.instance.DESTINATION();
                Dest = false;
                GameManager.instance.PlayerStates(GameManager.instance.ShipType);
            }
        }
    }

    #endregion

    #region Collisions and Triggers

    private void OnCollisionEnter(Collision other)
    {
        // Obstacle hits cost health only while isnihealth is false.
        if (other.gameObject.tag == "Obstacle" && !GameManager.instance.isnihealth)
        {
            GameManager.instance.GetDamage();
        }

        if (other.gameObject.tag == "Border")
        {
            GameManager.instance.DisplayMessage("Border Line!");
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "TempDestination")
        {
            LevelManager.instance.GetFinalDestination(GameManager.instance.SelectedLevel);
        }
        if (other.gameObject.tag == "Destination")
        {
            Debug.Log("ggggg");
            GameManager.instance.isnihealth = true;
            Dest = true;
        }
        if (other.gameObject.tag == "Rep")
        {
            Audio_Controller.instance.COLLINTING();
            GameManager.instance.RepPoint--;
            GameManager.instance.UpdateAndShowObjectives(GameManager.instance.ShipType);
            // Deactivating the pickup also disables its collider, so each Rep is counted once.
            other.gameObject.SetActive(false);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Destination")
        {
            // Leaving the zone before stopping cancels the pending arrival and its damage immunity.
            GameManager.instance.isnihealth = false;
            Dest = false;
        }
    }

    #endregion

    #region Public Methods
    public void SetSliderValue(int value)
    {
        // Zeroes the speed slider, which sends FixedUpdate into its coasting branch.
        Slider.GetComponent<Slider>().value = 0;
    }
    public void SetDirectionalSliderValue(int value)
    {
        leftSlider.value = 0;
        rightSlider.value = 0;
    }
    #endregion
}
