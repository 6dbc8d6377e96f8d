/*
 * Before each cull, swaps the camera's near clip plane for an oblique plane that passes through
 * the plane transform's position and has a world-down normal in camera space.
 */
using System;
using UnityEngine;

[Serializable]
public class ObliqueNear : MonoBehaviour
{
    public Transform plane;

    public virtual Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane)
    {
        // Unprojects the clip-space corner chosen by the plane's signs to get the frustum corner
        // opposite the plane.
        Vector4 corner = projection.inverse*new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1f, 1f);
        // Scaled so the far plane still passes through that corner.
        var scaledPlane = clipPlane*(2f/Vector4.Dot(clipPlane, corner));
        // Single-index access is column-major, so 2, 6, 10 and 14 form the third row, which
        // becomes the scaled plane minus the fourth row.
        projection[2] = scaledPlane.x - projection[3];
        projection[6] = scaledPlane.y - projection[7];
        projection[10] = scaledPlane.z - projection[11];
        projection[14] = scaledPlane.w - projection[15];
        return projection;
    }

    public virtual void OnPreCull()
    {
        var projectionMatrix = camera.projectionMatrix;
        var worldToCameraMatrix = camera.worldToCameraMatrix;
        var planePosition = worldToCameraMatrix.MultiplyPoint(plane.position);
        var normalized = worldToCameraMatrix.MultiplyVector(-Vector3.up).normalized;
        // w is minus the normal dotted with the point, which puts plane.position on the plane.
        var clipPlane = new Vector4(normalized.x, normalized.y, normalized.z, -Vector3.Dot(normalized, planePosition));
        camera.projectionMatrix = CalculateObliqueMatrix(projectionMatrix, clipPlane);
    }
}
