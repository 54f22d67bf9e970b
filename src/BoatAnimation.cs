/*
 * Rocks the object between two tilt rotations around its current world yaw. Start uses Z tilt
 * only. Setting idle to false makes the next Update rebuild both ends with X tilt as well.
 */
using UnityEngine;

public class BoatAnimation : MonoBehaviour
{
    public float FromZ;
    public float ToZ;
    public float FromX;
    public float ToX;

    Quaternion rotationFrom;
    Quaternion rotationTo;

    public float time;

    public bool idle = true;

    // Start is called before the first frame update
    void Start()
    {
        rotationFrom = Quaternion.Euler(0, transform.rotation.eulerAngles.y, FromZ);
        rotationTo = Quaternion.Euler(0, transform.rotation.eulerAngles.y, ToZ);
    }

    // Update is called once per frame
    void Update()
    {
        if (!idle)
        {
            idle = true;
            rotationFrom = Quaternion.Euler(FromX, transform.rotation.eulerAngles.y, FromZ);
            rotationTo = Quaternion.Euler(ToX, transform.rotation.eulerAngles.y, ToZ);
        }
        time += Time.deltaTime;

        // With t = 0.5 * time a swing takes two seconds, since Slerp stops at t = 1. Once within
        // 0.1 degrees of the end, the clock resets and the two ends swap, so the next swing goes
        // back.
        transform.localRotation = Quaternion.Slerp(rotationFrom, rotationTo, 0.5f * time);

        if (Quaternion.Angle(transform.localRotation, rotationTo) < 0.1f)
        {
            time = 0.0f;
            Quaternion tempRot = rotationTo;
            rotationTo = rotationFrom;
            rotationFrom = tempRot;
        }
    }
}
