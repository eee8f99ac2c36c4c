/*
 * Turns pointer presses and drags on a UI image into a direction vector for movement. OnDrag maps
 * the pointer into the background rectangle, scales it to roughly -1 to 1 per axis and stores it
 * in inputdirection as (x, 0, y), then moves the child knob image. OnPointerDown reuses OnDrag,
 * and OnPointerUp resets both to zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class joystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    public Vector3 inputdirection { set; get; }
    Image bgimg;
    Image joystickimg; 
    void Start()
    {
        bgimg = GetComponent<Image>();
        // The knob must be the first child and carry an Image.
        joystickimg = transform.GetChild(0).GetComponent<Image>();
        inputdirection = Vector3.zero;
    }

    public virtual void OnDrag(PointerEventData ped)
    {
        Vector2 pos = Vector2.zero;

        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgimg.rectTransform, ped.position, ped.pressEventCamera, out pos))
        {
            pos.x = (pos.x / bgimg.rectTransform.sizeDelta.x);
            pos.y = (pos.y / bgimg.rectTransform.sizeDelta.y);

            // get input equivalent

            float x = (bgimg.rectTransform.pivot.x == 1) ? pos.x * 2 + 1 : pos.x * 2 - 1;
            // With pivot 0, local positions run from 0 to the size, so a point at 75% width gives
            // 0.75 * 2 - 1 = 0.5; with pivot 1 they run from -size to 0, and the +1 branch maps
            // them to the same range.
            float y = (bgimg.rectTransform.pivot.y == 1) ? pos.y * 2 + 1 : pos.y * 2 - 1;

            inputdirection = new Vector3(x, 0, y);
            // Clamps diagonals: (1, 0, 1) has magnitude about 1.41 and becomes about (0.71, 0,
            // 0.71); the knob then moves at most a third of the background size.
            inputdirection = (inputdirection.magnitude > 1) ? inputdirection.normalized : inputdirection;

            // move joysticks img
            joystickimg.rectTransform.anchoredPosition =
                new Vector3(inputdirection.x * (bgimg.rectTransform.sizeDelta.x / 3),
                inputdirection.z * (bgimg.rectTransform.sizeDelta.y / 3));
        }
    }

    public virtual void OnPointerDown(PointerEventData ped)
    {
        // A tap registers a direction at once, without waiting for a drag.
        OnDrag(ped);
    }

    public virtual void OnPointerUp(PointerEventData ped)
    {
        inputdirection = Vector3.zero;
        joystickimg.rectTransform.anchoredPosition = Vector3.zero;
    }
}
