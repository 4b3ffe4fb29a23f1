/*
 * Registers the panel as the static instance on Awake and starts it hidden.
 */
using UnityEngine;

public class LogoPanel : BasePanelScript
{

    private static LogoPanel _Instance;

    public static LogoPanel mInstance
    {
        get { return _Instance; }
    }

    void Awake()
    {
        _Instance = this;

        SetShow(false);
    }

}
