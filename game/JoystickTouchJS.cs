/*
 * Turns touches into two virtual sticks: a finger that starts on the left half of the screen
 * drives movement values and run animations, and one that starts on the right half drives look
 * values. Each Update runs the movement pass and then the rotation pass over every current touch.
 * Each pass follows one finger by its stored id and clears that id when the finger ends or is
 * canceled. Other components, such as PlayerJS, read the public input fields each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class JoystickTouchJS : MonoBehaviour
{
    /// <summary>
    /// Finger ids are kept as strings. An empty string means no finger is tracked, and the id is
    /// parsed back with int.TryParse before any comparison.
    /// </summary>
    private String rightFingerID;
    private String leftFingerID;
    /// <summary>
    /// Screen position where the tracked left finger first touched. Offsets are measured from it,
    /// so the stick centre is wherever the thumb lands.
    /// </summary>
    private Vector2 leftFirstPosition;
    /// <summary>
    /// These are set only when an offset passes moveArea, so the left values are either zero or
    /// their capped value (±0.2 horizontal, ±0.5 vertical). They keep that value while the finger
    /// sits back inside the dead zone.
    /// </summary>
    public float leftHorizontalInput;
    public float rightHorizontalInput;
    public float leftVerticalInput;
    public float rightVerticalInput;
    /// <summary>
    /// Dead-zone size in pixels on each axis. An offset must go beyond it before any movement value
    /// or run animation is set.
    /// </summary>
    public float moveArea;
    public JoystickTouchJS()
    {
        rightFingerID = System.String.Empty;
        leftFingerID = System.String.Empty;
        leftFirstPosition = Vector2.zero;
        moveArea = 60;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // The two passes share no state, and each reads the whole touch list on its own.
        JoystickMovement();
        JoystickRotation();
    }

    public virtual void JoystickMovement()
    {
        int touchCount = Input.touchCount;
        for( int i = 0; i < touchCount; i++ )
        {
            int leftFingerIDOut;
            if( Input.GetTouch( i ).phase == TouchPhase.Began )
            {
                // A touch becomes the stick only if it begins left of the screen middle and no
                // left finger is already tracked, so a second left-side finger is ignored.
                if( Input.GetTouch( i ).position.x < Screen.width/2 )
                {
                    if( leftFingerID == System.String.Empty )
                    {
                        leftFirstPosition = Input.GetTouch( i ).position;
                        leftFingerID = Input.GetTouch( i ).fingerId.ToString();
                    }
                }
            }
            // A touch in any other phase, including a Began or Ended touch on either half, falls
            // to the else below and plays the idle pose.
            if( Input.GetTouch( i ).phase == TouchPhase.Moved || Input.GetTouch( i ).phase == TouchPhase.Stationary )
            {
                // The finger must still be on the left half. If it drifts past the middle, the
                // inputs keep their last values.
                if( Input.GetTouch( i ).position.x < Screen.width/2 )
                if( int.TryParse( leftFingerID, out leftFingerIDOut ) )
                if( Input.GetTouch( i ).fingerId == int.Parse( leftFingerID ) )
                {
                    // Screen y is used as the forward axis, which is why it feeds the vertical (Z)
                    // input.
                    float leftDifferenceXPosition = Input.GetTouch( i ).position.x - leftFirstPosition.x;
                    float leftDifferenceZPosition = Input.GetTouch( i ).position.y - leftFirstPosition.y;
                    // Axes are checked in the order +X, -X, +Z, -Z, and only the first one past
                    // the dead zone is handled. A drag of (80, 90) therefore counts as a right
                    // strafe and leaves leftVerticalInput unchanged.
                    if( leftDifferenceXPosition > moveArea )
                    {
                        leftDifferenceXPosition = moveArea;
                        if( ! PlayerRelativeControl.Crouch_Bool )
                        RunRight();
                        else
                        RunRight_Crouch();
                        // The capped offset divided by moveArea is always 1, so the input is 0.2
                        // whatever the drag length: 150 px right gives 60 / 60 * 0.2 = 0.2.
                        leftDifferenceXPosition /= moveArea;
                        leftHorizontalInput = 0.2f*leftDifferenceXPosition;
                    }
                    else
                    if( leftDifferenceXPosition < -moveArea )
                    {
                        leftDifferenceXPosition = -moveArea;
                        if( ! PlayerRelativeControl.Crouch_Bool )
                        RunLeft();
                        else
                        RunLeft_Crouch();
                        leftDifferenceXPosition /= moveArea;
                        leftHorizontalInput = 0.2f*leftDifferenceXPosition;
                    }
                    else
                    if( leftDifferenceZPosition > moveArea )
                    {
                        leftDifferenceZPosition = moveArea;
                        if( ! PlayerRelativeControl.Crouch_Bool )
                        RunForward();
                        else
                        RunForward_Crouch();
                        leftDifferenceZPosition /= moveArea;
                        // Forward and back use a larger factor than strafing, 0.5 against 0.2.
                        leftVerticalInput = 0.5f*leftDifferenceZPosition;
                    }
                    else
                    if( leftDifferenceZPosition < -moveArea )
                    {
                        leftDifferenceZPosition = -moveArea;
                        if( ! PlayerRelativeControl.Crouch_Bool )
                        RunBackward();
                        else
                        RunBackward_Crouch();
                        leftDifferenceZPosition /= moveArea;
                        leftVerticalInput = 0.5f*leftDifferenceZPosition;
                    }
                }
            }
            else
            Idle();
            if( Input.GetTouch( i ).phase == TouchPhase.Ended || Input.GetTouch( i ).phase == TouchPhase.Canceled )
            {
                // Releasing the tracked finger zeroes both movement values and frees the slot for
                // the next left-side touch.
                if( int.TryParse( leftFingerID, out leftFingerIDOut ) )
                if( Input.GetTouch( i ).fingerId == int.Parse( leftFingerID ) && leftFingerID != System.String.Empty )
                {
                    leftVerticalInput = 0;
                    leftHorizontalInput = 0;
                    leftFingerID = System.String.Empty;
                }
            }
        }
    }

    public virtual void JoystickRotation()
    {
        int touchCount = Input.touchCount;
        for( int i = 0; i < touchCount; i++ )
        {
            int rightFingerIDOut;
            // The right stick needs only an owner id and no start position, because it reads each
            // frame's finger motion rather than an offset.
            if( Input.GetTouch( i ).phase == TouchPhase.Began )
            {
                if( Input.GetTouch( i ).position.x > Screen.width/2 )
                if( rightFingerID == System.String.Empty )
                rightFingerID = Input.GetTouch( i ).fingerId.ToString();
            }
            if( Input.GetTouch( i ).phase == TouchPhase.Moved || Input.GetTouch( i ).phase == TouchPhase.Stationary )
            if( Input.GetTouch( i ).position.x > Screen.width/2 )
            if( int.TryParse( rightFingerID, out rightFingerIDOut ) )
            if( Input.GetTouch( i ).fingerId == int.Parse( rightFingerID ) )
            {
                // Mathf.Lerp clamps t to 0..1, so the frame's finger delta is scaled by
                // deltaTime*30. At 60 fps t is 0.5 and a 10 px swipe yields 5; at 30 fps or slower
                // the full delta passes through.
                rightVerticalInput = Mathf.Lerp( 0, Input.GetTouch( i ).deltaPosition.y, Time.deltaTime*30 );
                rightHorizontalInput = Mathf.Lerp( 0, Input.GetTouch( i ).deltaPosition.x, Time.deltaTime*30 );
            }
            // Releasing the tracked finger zeroes the look values so turning stops.
            if( Input.GetTouch( i ).phase == TouchPhase.Ended || Input.GetTouch( i ).phase == TouchPhase.Canceled )
            {
                if( int.TryParse( rightFingerID, out rightFingerIDOut ) )
                if( Input.GetTouch( i ).fingerId == int.Parse( rightFingerID ) && rightFingerID != System.String.Empty )
                {
                    rightVerticalInput = 0;
                    rightHorizontalInput = 0;
                    rightFingerID = System.String.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Each animation helper plays its clip and then plays it again with PlayMode.StopAll, which
    /// stops every other clip on the Animation component.
    /// </summary>
    public virtual void RunForward()
    {
        animation.Play( "RunAim" );
        animation.Play( "RunAim", PlayMode.StopAll );
    }

    public virtual void RunForward_Crouch()
    {
        animation.Play( "CrouchRun" );
        animation.Play( "CrouchRun", PlayMode.StopAll );
    }

    public virtual void RunBackward()
    {
        animation.Play( "RunBackwardsAim" );
        animation.Play( "RunBackwardsAim", PlayMode.StopAll );
    }

    public virtual void RunBackward_Crouch()
    {
        animation.Play( "CrouchRunAimBackwards" );
        animation.Play( "CrouchRunAimBackwards", PlayMode.StopAll );
    }

    public virtual void RunRight()
    {
        animation.Play( "StrafeRunRightAim" );
        animation.Play( "StrafeRunRightAim", PlayMode.StopAll );
    }

    public virtual void RunRight_Crouch()
    {
        animation.Play( "CrouchStrafeRunRightAim" );
        animation.Play( "CrouchStrafeRunRightAim", PlayMode.StopAll );
    }

    public virtual void RunLeft()
    {
        animation.Play( "StrafeRunLeftAim" );
        animation.Play( "StrafeRunLeftAim", PlayMode.StopAll );
    }

    public virtual void RunLeft_Crouch()
    {
        animation.Play( "CrouchStrafeRunLeftAim" );
        animation.Play( "CrouchStrafeRunLeftAim", PlayMode.StopAll );
    }

    /// <summary>
    /// Nothing plays while FireButton.dontPlayIdleAnimation is set. Otherwise
    /// PlayerRelativeControl.Crouch_Bool picks the standing or crouching pose.
    /// </summary>
    public virtual void Idle()
    {
        if( ! FireButton.dontPlayIdleAnimation )
        if( ! PlayerRelativeControl.Crouch_Bool )
        {
            animation.Play( "StandingAim" );
            animation.Play( "StandingAim", PlayMode.StopAll );
        }
        else
        {
            animation.Play( "Crouch" );
            animation.Play( "Crouch", PlayMode.StopAll );
        }
    }
}
