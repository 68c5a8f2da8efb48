using UnityEngine;

/// <summary>
/// Fits this camera's viewport to the screen area between two transforms.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start ()
    {
        mCam = GetComponent<Camera>();
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen y grows upward, so the bottom corner supplies the origin. Values are screen
            // fractions: corners (100,400) and (600,100) on a 1000x500 screen give (0.1, 0.2, 0.5,
            // 0.6).
            Rect rect = new Rect(
                topLeftPos.x / Screen.width,
                bottomRightPos.y / Screen.height,

                (bottomRightPos.x - topLeftPos.x) / Screen.width,
            (topLeftPos.y - bottomRightPos.y) / Screen.height);

            // Scaling by the height fraction keeps fullSize as the view at full screen height.
            float size = fullSize * rect.height;

            // Only mangle values when necessary as this causes camera events that can be very slow
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
