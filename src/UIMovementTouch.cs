/*
 * Tracks one finger dragging over a UI area and exposes its movement in m_DistanceMoved. On
 * pointer down it uses touch index 1 when two or more touches exist, otherwise index 0, and
 * records the start position. While the pointer is held, each Update stores the change in position
 * since the last frame times Time.deltaTime, or zero if the finger did not move. Pointer up stops
 * tracking and zeroes the movement.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Class that takes care of the camera movement and rotation based on it's current stats.
/// </summary>
public class UIMovementTouch : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    // the distance moved of the touch ( finger )
    public Touch touch;
    private bool pointerDown;
    private Vector2 m_PreviousPosition = new Vector2();
    public Vector2 m_DistanceMoved;
    int touchIndex = 0;

    public int GetTouchIndex()
    {
        return touchIndex;
    }

    private void Update()
    {
        if (pointerDown)
        {
            if(Input.touchCount>touchIndex)
            {
            touch = Input.touches[touchIndex];
           
            if (touch.position != m_PreviousPosition)
            {
                m_DistanceMoved = touch.position - m_PreviousPosition;
            }

            else if (touch.position == m_PreviousPosition)
            {
                m_DistanceMoved = new Vector2();
            }          
            // For example, a 20-pixel move in a 0.02-second frame becomes 0.4.
            m_DistanceMoved *= Time.deltaTime;
            m_PreviousPosition = touch.position;
            }
        }
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        pointerDown = true;
        if (Input.touchCount >1)
        {
            touchIndex = 1;

            touch = Input.touches[1];
        }
        else if (Input.touchCount > 0)
        {
            touchIndex = 0;
            touch = Input.touches[0];
        }

        m_PreviousPosition = touch.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pointerDown = false;
        m_DistanceMoved = new Vector2();
    }
}
