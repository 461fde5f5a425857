/*
 * Moves and turns a CharacterController character from the values JoystickTouchJS publishes.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerJS : MonoBehaviour
{
    public GameObject joystick;
    private JoystickTouchJS joystickTouch;
    public float speed = 6.0f;
    public float gravity = 20.0f;
    private Vector3 moveDirection = Vector3.zero;
    public virtual void Start()
    {
        joystickTouch = (JoystickTouchJS)joystick.GetComponent( typeof( JoystickTouchJS ) );
    }

    public virtual void Update()
    {
        // The yaw is applied as degrees per frame, not per second.
        transform.Rotate( 0, joystickTouch.rightHorizontalInput, 0 );
        CharacterController controller = (CharacterController)GetComponent( typeof( CharacterController ) );
        // The direction is rebuilt only on the ground, which also clears the fall speed. In the
        // air the last horizontal velocity carries on while gravity builds up. At speed 6, a
        // vertical input of 0.5 gives 3 units per second.
        if( controller.isGrounded )
        {
            moveDirection = new Vector3( joystickTouch.leftHorizontalInput, 0, joystickTouch.leftVerticalInput );
            moveDirection = transform.TransformDirection( moveDirection );
            moveDirection *= speed;
        }
        moveDirection.y = moveDirection.y - gravity*Time.deltaTime;
        controller.Move( moveDirection*Time.deltaTime );
    }
}
