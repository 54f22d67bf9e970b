using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The on-screen wheel: dragging turns it, letting go returns it to centre.
/// </summary>
public class SteeringWheel : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public float MaximumAngle = 180f;
    public float ReleaseSpeed = 300f;

    float angle;
    bool held;

    public void OnDrag(PointerEventData eventData)
    {
        held = true;
        angle = Mathf.Clamp(angle + eventData.delta.x, -MaximumAngle, MaximumAngle);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        held = false;
    }

    void Update()
    {
        if (!held)
        {
            float step = ReleaseSpeed * Time.deltaTime;
            angle -= Mathf.Clamp(angle, -step, step);
        }
        transform.localRotation = Quaternion.Euler(0, 0, -angle);

        // The ferry's BoatController turns by direction, which only the wheel sets.
        if (BoatController.instance != null)
        {
            BoatController.instance.direction = angle > 0 ? 1 : (angle < 0 ? -1 : 0);
        }
    }

    public float GetClampedValue()
    {
        return angle / MaximumAngle;
    }
}
