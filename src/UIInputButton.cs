using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Class that contains data about a variable input type such a left, right, forward, backwards, crouch, run etc.
/// </summary>
public class UIInputButton : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler
{
    // the current state of the button
    public bool m_Status;

    public void OnPointerDown(PointerEventData eventData)
    {
        m_Status = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        m_Status = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        m_Status = false;
    }

}
