/*
 * Drives a boat's Rigidbody from a signed speed slider and a SteeringWheel component. Each physics
 * step thrusts along the heading in proportion to the slider and caps speed relative to it. It
 * also keeps the horizontal velocity pointed forward or backward according to MoveForward, which
 * changes only when the boat is nearly stopped. Trigger contacts consume checkpoints from
 * GameManager's list, flag arrival on BoatController and apply obstacle damage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RescueShipController : MonoBehaviour {

    public float SpeedForce = 30.0f;
    public float TurningForce = 5.0f;
    public float SlowDownRate = 0.4f;
    public float SpeedLimit = 30f;

    private float lateralSpeed;
    private Rigidbody rb;

    public Slider SpeedController;
    public GameObject Steering;

    bool MoveForward = true;

    public GameObject controller;
    public GameObject homepanel;
    public GameObject Hud;

    private void OnEnable()
    {
        GameManager.ishome = false;
    }

    void Start () {
        rb = GetComponent<Rigidbody>();
    }

    private void Update()
    {
    }

    void FixedUpdate () {
        if (SpeedController.value != 0)
        {
            rb.AddForce(transform.forward * SpeedForce * Time.deltaTime * SpeedController.value);

            // The cap scales with the slider: SpeedLimit 30 at value 0.5 allows 15. At the cap, an
            // equal opposing push cancels this step's thrust.
            if (rb.velocity.magnitude >= Mathf.Abs(SpeedLimit * SpeedController.value))
            {
                rb.AddForce(-transform.forward * SpeedForce * Time.deltaTime * SpeedController.value);
            }

            if (SpeedController.value > 0) // Movement Forward
            {
                if (!MoveForward)
                {
                    rb.velocity = Vector3.Lerp(rb.velocity, Vector3.zero, SlowDownRate * Time.deltaTime);
                    if (rb.velocity.magnitude < 0.05f)
                    {
                        MoveForward = true;
                    }
                }
            }
            else // Movement Backward
            {
                // This damping runs every step while the value is negative, also after MoveForward
                // turns false, so reverse thrust always works against it.
                rb.velocity = Vector3.Lerp(rb.velocity, Vector3.zero, SlowDownRate * Time.deltaTime);

                if (rb.velocity.magnitude < 0.05f)
                {
                    MoveForward = false;
                }
            }
        }

        // Horizontal speed keeps its size but is pointed along plus or minus forward according to
        // MoveForward, leaving y untouched.
        if (MoveForward)
        {
            lateralSpeed = new Vector2(rb.velocity.x, rb.velocity.z).magnitude;
            Vector3 xzVel = rb.velocity;
            xzVel.x = transform.forward.x * lateralSpeed;
            xzVel.z = transform.forward.z * lateralSpeed;
            rb.velocity = xzVel;
        }
        else
        {
            lateralSpeed = new Vector2(rb.velocity.x, rb.velocity.z).magnitude;
            Vector3 xzVel = rb.velocity;
            xzVel.x = -transform.forward.x * lateralSpeed;
            xzVel.z = -transform.forward.z * lateralSpeed;
            rb.velocity = xzVel;
        }

        if (SpeedController.value == 0)
        {
            // While coasting, the flag resets to forward once speed drops below 0.05, so the next
            // positive input needs no braking phase.
            rb.velocity = Vector3.Lerp(rb.velocity, Vector3.zero, SlowDownRate * Time.deltaTime);
            if (rb.velocity.magnitude < 0.05f)
            {
                MoveForward = true;
            }
        }

        if (Steering.GetComponent<SteeringWheel>().GetClampedValue() != 0)
        {
            rb.AddTorque(transform.up * TurningForce * Time.deltaTime * Steering.GetComponent<SteeringWheel>().GetClampedValue());
            rb.maxAngularVelocity = 3f;
        }

        if (Steering.GetComponent<SteeringWheel>().GetClampedValue() == 0)
        {
            rb.angularVelocity = Vector3.Lerp(rb.angularVelocity, Vector3.zero, SlowDownRate * Time.deltaTime);
        }
    }

    public void ResetSlider(int value)
    {
        SpeedController.value = 0;
    }

    public void ResetTurning(int value)
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Checkpoint")
        {
            // Finds the index j of the touched checkpoint. Touching one out of order, such as
            // index 2 of [A, B, C], deactivates and removes A through C without changing
            // checkpointTouched. The in-order case removes one checkpoint and decrements the
            // count. A transform not in the list changes nothing.
            for (int i = GameManager.instance.CheckpointList.Count, j = 0; j < i; j++)
            {
                if (other.transform == GameManager.instance.CheckpointList[j])
                {
                    if (j != 0)
                    {
                        for (int k = 0; k < j+1; k++)
                        {
                            GameManager.instance.CheckpointList[k].gameObject.SetActive(false);
                        }

                        GameManager.instance.CheckpointList.RemoveRange(0, j + 1);
                        // Leaves right after changing the list, whose count the loop bound
                        // captured beforehand.
                        break;
                    }

                    GameManager.instance.CheckpointList.Remove(other.transform);
                    other.gameObject.SetActive(false);
                    GameManager.instance.checkpointTouched--;
                    break;
                }
            }

            GameManager.instance.PlayerStates(GameManager.instance.ShipType);
        }

        if (other.gameObject.tag == "Destination")
        {
            // Hands arrival to BoatController, so one must exist in the scene.
            BoatController.instance.Dest = true;
        }

        if (other.gameObject.tag == "Obstacle")
        {
            // Unlike BoatController, this applies damage with no isnihealth check.
            GameManager.instance.GetDamage();
        }
    }
}
