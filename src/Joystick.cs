/*
 * Turns a held tk2d touch into a virtual stick. While the stick is pressed, Update moves the knob
 * object to the touch point, flattens it and clamps it within radius. It exposes the knob offset,
 * scaled to length at most 1, in position, and the touch movement for this frame in delta. A
 * release, or an absent UI manager, resets all of these to zero.
 */
using UnityEngine;

public class Joystick : tk2dUIBaseItemControl
{
    public GameObject joystick;

    public bool IsPressed = false;

    public int lastTouchId = 0; // id последнего касания

    public Vector2 position = Vector2.zero;

    public Vector2 delta = Vector2.zero;

    public float radius = 1.0f;

    private Camera cam;

    public void OnEnable() // назначаем обработчики событий, таких как OnDown и OnRelease
    {
        if (uiItem)
        {
            uiItem.OnDown += ButtonDown;
            uiItem.OnRelease += ButtonRelease;

            // The camera that renders this control, used to turn touch screen coordinates into
            // world points.
            cam = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
        }
    }

    public void OnDisable() // убираем обработчики
    {
        if (uiItem)
        {
            uiItem.OnDown -= ButtonDown;
            uiItem.OnRelease -= ButtonRelease;
        }
    }

    /// <summary>
    /// Функция вызываемая при нажатии на элемент
    /// </summary>
    public void ButtonDown()
    {
        IsPressed = true;
    }

    /// <summary>
    /// Функция вызываемся при отпускании нажатого элемента
    /// </summary>
    public void ButtonRelease()
    {
        Reset();
    }

    public Vector2 GetPosition()
    {
        return position;
    }

    private void Reset()
    {
        IsPressed = false;
        position = Vector2.zero;
        joystick.transform.localPosition = Vector3.zero;
        delta = Vector2.zero;
    }

    public void Update()
    {
        if (IsPressed)
        {
            if (tk2dUIManager.Instance != null)
            {

                // Depth 1 places the point one unit in front of the camera before the local z is
                // dropped.
                Vector3 worldPosition = cam.ScreenToWorldPoint(new Vector3(uiItem.Touch.position.x, uiItem.Touch.position.y, 1.0f));
                joystick.transform.position = worldPosition;
                joystick.transform.localPosition = new Vector3(joystick.transform.localPosition.x,
                                                               joystick.transform.localPosition.y, 0.0f);
                // Keeps the knob within radius of the joystick's centre.
                joystick.transform.localPosition = Vector3.ClampMagnitude(joystick.transform.localPosition, radius);
                if (uiItem.Touch.deltaTime != 0)
                {
                    // Rescales the touch movement to this frame's length: 10 pixels over a 0.02 s
                    // touch interval with a 0.01 s frame gives 5.
                    delta = uiItem.Touch.deltaPosition * Time.deltaTime / uiItem.Touch.deltaTime;
                }

                // With radius 2 and the knob at local (1.5, 0), position becomes (0.75, 0).
                position.x = joystick.transform.localPosition.x / radius;
                position.y = joystick.transform.localPosition.y / radius;
                lastTouchId = uiItem.Touch.fingerId;
            }
            else
            {
                Reset();
            }
        }
        else
        {
            Reset();
        }

        
    }

}
