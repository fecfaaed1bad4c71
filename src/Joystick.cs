/*
 * A UI stick: a pointer dragged from its centre gives a Direction of length at most 1, limited to
 * the axes of JoystickMode; releasing it gives zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IDragHandler, IPointerUpHandler
{
    public JoystickMode JoystickMode = JoystickMode.AllAxis;
    [SerializeField] private float _radius = 100f;

    public Vector2 Direction { get; private set; }

    public void OnDrag(PointerEventData eventData)
    {
        var direction = Vector2.ClampMagnitude((eventData.position - (Vector2)transform.position) / _radius, 1f);
        if (JoystickMode == JoystickMode.Horizontal)
            direction.y = 0;
        else if (JoystickMode == JoystickMode.Vertical)
            direction.x = 0;
        Direction = direction;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Direction = Vector2.zero;
    }
}
