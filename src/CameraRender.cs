/*
 * Switches screen-wide camera effects on and off. SetSaturation and SetGray record the main and UI
 * camera objects and give the main camera a CameraFx with the chosen shader. CloseRender later
 * removes CameraFx from both recorded objects. CloseRender depends on those recorded objects, so
 * it does nothing if neither setter has run.
 */
using UnityEngine;

public class CameraRender : Singleton<CameraRender>
{
    GameObject objMain;
    GameObject objUI;
    string gray_shader = "ProjectS/Gray Render";
    string saturation_shader = "Custom/Easy_Saturation";

    public void SetSaturation()
    {
        objMain = Camera.main.gameObject;
        objUI = SingletonUnity<GameManager>.Instance.uiCamera.gameObject;
        SetFx(objMain, saturation_shader);
    }

    public void SetGray()
    {
        objMain = Camera.main.gameObject;
        objUI = SingletonUnity<GameManager>.Instance.uiCamera.gameObject;
        SetFx(objMain, gray_shader);
    }

    /// <summary>
    /// Reuses an existing CameraFx so that repeated calls do not stack components, then retargets
    /// its shader by name.
    /// </summary>
    void SetFx(GameObject obj, string shader_str)
    {
        CameraFx fx = obj.GetComponent<CameraFx>();
        if (fx == null)
        {
            fx = obj.AddComponent<CameraFx>();
        }
        fx.SetMaterial(shader_str);
    }

    /// <summary>
    /// Checks both cameras, because either one may carry a CameraFx. Removing the component ends
    /// the effect, and its OnDisable frees the material.
    /// </summary>
    public void CloseRender()
    {
        if (objMain != null)
        {
            CameraFx fx = objMain.GetComponent<CameraFx>();
            if (fx != null)
                GameObject.DestroyObject(fx);
        }
        if (objUI != null)
        {
            CameraFx fx = objUI.GetComponent<CameraFx>();
            if (fx != null)
                GameObject.DestroyObject(fx);
        }
    }
}
