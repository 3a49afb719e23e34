/*
 * Turns the state of on-screen UIInputButton components and a UIMovementTouch into query methods,
 * reached through a static instance. Held actions such as fire, run, crouch and pick-up report
 * true for as long as the button is down. Reload, zoom, jump and pause are one-shot: reading them
 * clears the status, so a press reaches the first caller only. Direction queries return public
 * flags set elsewhere, and the look axes read the touch area's per-frame movement.
 */
using UnityEngine;

/// <summary>
/// Class that contains all input references for each desired button that may be used.
/// </summary>
public class UIInputManager : MonoBehaviour
{
    /// <summary>
    /// Awake assigns this only when it is still empty, so later instances never replace the first
    /// one.
    /// </summary>
    private static UIInputManager instance;
    public static UIInputManager Instance {  get { return instance; } }

    // Reference to all buttons
    public UIInputButton m_RightSwapButton, m_LeftSwapButton, m_FireButton, m_ReloadButton, m_ZoomButton, m_JumpButton, m_RunButton, m_CrouchButton, m_PauseButton, m_PickUpButton;

    // variable to contain the two axis of the joystick
    public UIMovementTouch m_MoveCamera;

    // current state of the movement directions
    public bool getLeft, getRight, getForward, getBack;

    private void Awake()
    {
        if (!instance)
            instance = this;
    }

    public bool GetRightSwap()
    {
        return m_RightSwapButton.m_Status;
    }

    public bool GetleftSwap()
    {
        return m_LeftSwapButton.m_Status;
    }

    public bool GetFire()
    {
        return m_FireButton.m_Status;
    }

    /// <summary>
    /// Returns true once per press: the status is cleared here, so a second call before the pointer
    /// goes down again returns false.
    /// </summary>
    public bool GetReload()
    {
        bool ReturnState = false;
        if (m_ReloadButton.m_Status)
        {
            m_ReloadButton.m_Status = false;
            ReturnState = true;
        }
        return ReturnState;
    }
    public bool GetZoom()
    {
        bool ReturnState = false;
        if (m_ZoomButton.m_Status)
        {
            m_ZoomButton.m_Status = false;
            ReturnState = true;
        }
        return ReturnState;
    }
    public bool GetJump()
    {
        bool ReturnState = false;
        if (m_JumpButton.m_Status)
        {
            m_JumpButton.m_Status = false;
            ReturnState = true;
        }
        return ReturnState;
    }
    public bool GetRun()
    {
        return m_RunButton.m_Status;
    }
    public bool GetCrouch()
    {
        return m_CrouchButton.m_Status;
    }
    public bool GetPause()
    {
        bool ReturnState = false;
        if (m_PauseButton.m_Status)
        {
            m_PauseButton.m_Status = false;
            ReturnState = true;
        }
        return ReturnState;
    }

    public bool GetPickUp()
    {
        return m_PickUpButton.m_Status;
    }

    /// <summary>
    /// Always reports fast walking, whatever the buttons are doing.
    /// </summary>
    public bool GetFastWalk()
    {
        return true;
    }
    public bool GetLeft()
    {
        if (getLeft) { return true; }
        return false;
    }
    public bool GetRight()
    {
        if (getRight) { return true; }
        return false;
    }
    public bool GetForward()
    {
        if (getForward) { return true; }
        return false;
    }
    public bool GetBack()
    {
        if (getBack) { return true; }
        return false;
    }

    /// <summary>
    /// m_DistanceMoved is already multiplied by Time.deltaTime in UIMovementTouch, so this is a
    /// small per-frame value and not a pixel distance.
    /// </summary>
    public float GetLookX()
    {
        return m_MoveCamera.m_DistanceMoved.x;
    }

    public float GetLookY()
    {
        return m_MoveCamera.m_DistanceMoved.y;
    }
}
