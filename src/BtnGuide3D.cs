/*
 * Runs a guide step on a 3D button. ShowGuide closes the 2D guide mask, takes the button's
 * material and sends this object's position and a lock_move flag over the lobby channels. It then
 * opens the guide camera around this object, and Update pulses the rim value until OnClose clears
 * isStart.
 */
using UnityEngine;

public class BtnGuide3D : BtnGuide
{
    Material material;
    private float flicker;
    public bool isStart;
    public Transform _parent;
    public float smooth = 16.65f;
    public override void GoToNext()
    {
        base.GoToNext();
        Time.timeScale = 1f;
    }

    public override void OnClose()
    {
        base.OnClose();
        isStart = false;
        Messenger<bool>.Invoke(LobbyChannel.Get("lock_move"), true);
    }

    public override void ShowGuide(ModuleNameId module)
    {
        UIManager.mInstance.Close(HudType.GuideMask, PanelCloseType.Hidden);
        smooth = 16.65f;
        material = module.guideBtn.gameObject.renderer.material;
        isStart = true;
        SetPositionMsg msg = new SetPositionMsg();
        msg.buildPos = transform.position;
        Messenger<SetPositionMsg>.Invoke(LobbyChannel.Get("set_position"), msg);
        Messenger<bool>.Invoke(LobbyChannel.Get("lock_move"), false);
        SingletonUnity<GuideCamera>.Instance.CreateCamera(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            // PingPong bounces between 0 and 10. At smooth 16.65 one sweep takes about 0.6 seconds
            // (10 / 16.65).
            flicker = Mathf.PingPong(Time.time * smooth, 10);
            material.SetFloat("_RimMutiply", flicker);
        }
    }
}
