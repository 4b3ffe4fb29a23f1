/*
 * Keeps the camera's orthographic size in step with the screen. Awake records the screen size and
 * applies it. Update re-applies it only when the width or height has changed since the last check.
 */
using UnityEngine;

[RequireComponent(typeof(UICamera))]
public class CameraAspect : MonoBehaviour
{
    float device_width;   //当前的屏幕宽度
    float device_height;  //当前的屏幕高度

    float panel_width = 1280f, panel_height = 720f;

    void Awake()
    {
        device_width = Screen.width;
        device_height = Screen.height;
        SetCameraSize();
    }

    void Update()
    {
        //判断屏幕宽高是否改变
        if (device_width != Screen.width || device_height != Screen.height)
        {
            device_width = Screen.width;
            device_height = Screen.height;
            SetCameraSize();
        }
    }
    //设置尺寸
    void SetCameraSize()
    {
        float _x = 0f, _y = 0f;
        if (device_width < panel_width)
        {
            _x = panel_width / device_width;
        }
        if (device_height < panel_height)
        {
            _y = panel_height / device_height;
        }
        // The larger ratio wins. For example, 960x720 gives _x≈1.33 and _y=0, so the size is 1.33.
        // When the two are equal, including both 0 on screens at least 1280x720, the size is left
        // unchanged.
        if (_x > _y)
        {
            camera.orthographicSize = _x;
        }
        else if (_x < _y)
        {
            camera.orthographicSize = _y;
        }
    }
}
