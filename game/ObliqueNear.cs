/*
 * Bends the camera's near clip plane onto a horizontal plane through the plane transform's
 * position, so geometry on one side of it is clipped.
 */
using System;
using UnityEngine;

[Serializable]
public class ObliqueNear : MonoBehaviour
{
    public Transform plane;

    public virtual Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane)
    {
        Vector4 q = projection.inverse * new Vector4(
            Mathf.Sign(clipPlane.x),
            Mathf.Sign(clipPlane.y),
            1.0f,
            1.0f
        );
        Vector4 c = clipPlane * (2.0f / (Vector4.Dot (clipPlane, q)));
        // Matrix4x4's single index is column-major, so 2, 6, 10 and 14 form the third row. It is
        // replaced by the scaled plane minus the fourth row.
        projection[2] = c.x - projection[3];
        projection[6] = c.y - projection[7];
        projection[10] = c.z - projection[11];
        projection[14] = c.w - projection[15];
        return projection;
    }

    public virtual void OnPreCull()
    {
        // Resetting first stops each frame's matrix from being built on the previous frame's
        // oblique one.
        camera.ResetProjectionMatrix();
        Matrix4x4 m = camera.projectionMatrix;
        Matrix4x4 wm = camera.worldToCameraMatrix;
        Vector3 cpos = wm.MultiplyPoint(plane.position);
        // The normal faces world down, and the w term makes the plane pass through plane.position
        // in camera space.
        Vector3 cnormal = wm.MultiplyVector(-Vector3.up);
        cnormal.Normalize();
        Vector4 cp = cnormal;
        cp.w = -Vector3.Dot(cnormal, cpos);
        camera.projectionMatrix = CalculateObliqueMatrix(m, cp);
    }
}
