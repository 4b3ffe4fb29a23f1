using UnityEngine;

/// <summary>
/// On a scene camera: keeps the width of the view that FOV gives at the design screen shape (16:9)
/// on any screen, by widening the camera's vertical field of view on narrower screens. Disabled
/// while something else (a zoom) drives the field of view.
/// </summary>
[RequireComponent(typeof(Camera))]
public class ScreenCheck : MonoBehaviour
{
    public const float DESIGN_ASPECT = 16f / 9f;

    /// <summary>
    /// The vertical field of view at the design shape; taken from the camera when not set.
    /// </summary>
    public float FOV = 0f;

    private Camera _camera;

    void Awake()
    {
        _camera = GetComponent<Camera>();
        if (FOV <= 0f && _camera != null) FOV = _camera.fieldOfView;
    }

    void Update()
    {
        if (_camera == null || Screen.height <= 0) return;
        float aspect = (float)Screen.width / Screen.height;
        if (aspect >= DESIGN_ASPECT)
        {
            _camera.fieldOfView = FOV;
            return;
        }
        float halfTan = Mathf.Tan(FOV * 0.5f / Mathf.Rad2Deg) * DESIGN_ASPECT / aspect;
        _camera.fieldOfView = 2f * Mathf.Atan(halfTan) * Mathf.Rad2Deg;
    }
}
