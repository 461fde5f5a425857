/*
 * Orbits the camera around a target transform. Start takes the starting yaw and pitch from the
 * camera's current rotation, sets the start distance, and records an accelerometer calibration.
 * Each LateUpdate then steps the yaw, zooms with the scroll wheel, clamps pitch and distance, and
 * places the camera behind the target along that rotation.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Key Mouse Orbit")]
public class CameraRotation : MonoBehaviour
{
    public Transform target;
    public float distanceMin;
    public float distanceMax;
    private int distanceInitial;
    public int yMinLimit;
    public int yMaxLimit;
    private float x;
    private float y;
    private float distanceCurrent;
    private bool left;
    private bool right;
    private Matrix4x4 calibrationMatrix;

    public CameraRotation()
    {
        this.distanceMin = 10f;
        this.distanceMax = 15f;
        // At 20 this starts above distanceMax (15), so the first LateUpdate clamps it down to 15.
        this.distanceInitial = 20;
        this.yMinLimit = -40;
        this.yMaxLimit = 80;
    }

    public virtual void Start()
    {
        calibrateAccelerometer();
        Vector3 angles = this.transform.eulerAngles;
        this.x = angles.y;
        this.y = angles.x;
        this.distanceCurrent = distanceInitial;

        if (this.rigidbody)
        {
            this.rigidbody.freezeRotation = true;
        }
    }

    public virtual void LateUpdate()
    {
        if (this.target)
        {
            // These steps are added once per frame, not scaled by time, so the orbit speed changes
            // with frame rate.
            if (this.right) this.x += 2.1f;
            else if (this.left) this.x -= 2.1f;
            else this.x -= 0.08f;

            // A positive scroll value lowers the distance, so scrolling up moves the camera
            // closer.
            this.distanceCurrent = this.distanceCurrent - Input.GetAxis("Mouse ScrollWheel");
            this.distanceCurrent = Mathf.Clamp(this.distanceCurrent, this.distanceMin, this.distanceMax);
            this.y = CameraRotation.ClampAngle(this.y, this.yMinLimit, this.yMaxLimit);

            Quaternion rotation = Quaternion.Euler(this.y, this.x, 0);
            // Rotating (0,0,-d) puts the camera d units back along its own view direction. For
            // example, with yaw and pitch at 0 and d at 15, the camera sits at target + (0,0,-15),
            // looking at the target.
            Vector3 position = rotation * new Vector3(0, 0, -this.distanceCurrent) + this.target.position;

            this.transform.rotation = rotation;
            this.transform.position = position;
        }
    }

    /// <summary>
    /// Wraps the angle by at most one turn before clamping. For example, 370 becomes 10, and -400
    /// becomes -40 and is then clamped to min.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
        {
            angle += 360;
        }

        if (angle > 360)
        {
            angle -= 360;
        }

        return Mathf.Clamp(angle, min, max);
    }

    public virtual void calibrateAccelerometer()
    {
        Vector3 accelerationSnapshot = Input.acceleration;

        // Turns (0,0,-1) onto the current gravity reading. The inverse stored below undoes that
        // resting tilt, so getAccelerometer gives readings relative to the pose at Start.
        Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0, 0, -1), accelerationSnapshot);

        Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, Vector3.one);
        this.calibrationMatrix = matrix.inverse;
    }

    public virtual Vector3 getAccelerometer(Vector3 accelerator)
    {
        return this.calibrationMatrix.MultiplyVector(accelerator);
    }
}
