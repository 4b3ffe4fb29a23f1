/*
 * Rename panel. The random button fills the input with a generated name. Confirm requires at least
 * 100 diamonds and a non-empty input, then sends the trimmed name as C2SChangeName. It also
 * registers, once per instance, a float-tip handler for network error code 10112. The
 * "ChangeNameRefresh" message copies the trimmed input into player data, notifies listeners and
 * closes the panel.
 */
using System;
using UnityEngine;
using game.module.question;

public class ChangeNameScript : BasePanelScript
{
    public UIInput input_Name;

    public GameObject go_Random;

    public GameObject go_Confirm;

    public GameObject go_Close;

    public UILabel tipLable;

    public delegate void CloseOnClickDel();
    public CloseOnClickDel CloseOnClickHandler;

    public Callback OnRefreshHandler;

    void Start()
    {
        UIEventListener.Get(go_Random).onClick = Random_OnClickHandler;
        UIEventListener.Get(go_Confirm).onClick = Confirm_OnClickHandler;
        UIEventListener.Get(go_Close).onClick = Close_OnClickHandler;
        Messenger.AddListener("ChangeNameRefresh", Refresh);
    }
    void Random_OnClickHandler(GameObject target)
    {
        string name = RandomName.GetName();
        input_Name.value = name;
    }

    void Confirm_OnClickHandler(GameObject target)
    {
        // With fewer than 100 diamonds, the alert shows the shortfall (30 diamonds gives 70) and
        // offers the recharge handler. Nothing is sent.
        if (NetData.mPlayerData.mDiamond < 100)
        {
            Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_base24", 100 - NetData.mPlayerData.mDiamond), GameAssistManager.DoAlertRechargeHandler, Locallanguage.GetFormat("bu_008"));
            return;
        }
        // Emptiness is tested on the raw input; trimming happens only when the message is built.
        if (input_Name.value != string.Empty)
        {
            C2SChangeName msg = new C2SChangeName();
            msg.name = input_Name.value.Trim();


            Messenger<C2SChangeName>.Invoke(ClientNetEvent.C2SChangeName.ToString(), msg);

            // The error listener for code 10112 is added on the first confirm only.
            ChangenameError();
        }
        else
        {
            Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("login_12"));
        }
    }

	private void Close_OnClickHandler(GameObject target)
    {
        // Unlike the other panels' close handlers, a null target here skips CloseOnClickHandler as
        // well.
        if (null == target)
        {
            return;
        }
        NGUITools.SetActive(gameObject, false);
        if (CloseOnClickHandler != null)
        {
            CloseOnClickHandler();
        }
    }

    /// <summary>
    /// Set on the first confirm and never reset in this class, so the 10112 listener is added at
    /// most once per instance.
    /// </summary>
    private bool errorListenerAdded;

    void ChangenameError()
    {
        S2CChangeName msg = new S2CChangeName();
        if (errorListenerAdded)
        {
            return;
        }
        errorListenerAdded = true;
        Messenger<NetWorkManager.MsgWaitHandle>.AddListener(ErrorChannel.GetNetworkChannel(10112.ToString()), delegate(NetWorkManager.MsgWaitHandle handle)
        {
            if (handle.msg_code == 10112)
            {
                // The tip text is the localized string keyed by the reply's ret_code.
                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get(handle.ret_code.ToString()));
            }
        });
    }

    private void Refresh()
    {

        // The name is read from the input field when the refresh arrives, not from the sent
        // message.
        NetData.mPlayerData.mName = input_Name.value.Trim();

        if (OnRefreshHandler != null)
        {
            OnRefreshHandler();
        }
        Messenger.Invoke(MainChannel.Get("PlayerDataChanged"));
        Close_OnClickHandler(go_Close);
    }

    public void Show()
    {
        SetShow(true);
        // The cost label turns red when diamonds are below 100 and green otherwise, matching the
        // check in Confirm.
        tipLable.color = NetData.mPlayerData.mDiamond < 100 ? new Color(1, 0f, 0.0627451f) : new Color(0.05882353f, 1, 0.05882353f);
    }
}
