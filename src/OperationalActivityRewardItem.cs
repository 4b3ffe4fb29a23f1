using System.Collections.Generic;
using UnityEngine;
using game.module.activity;

/// <summary>
/// One reward row of an activity: the condition text, the reward boxes and the claim button (a buy
/// button for the VIP gift, which costs money diamonds and needs VIP viplevel). The panel fills every
/// field; a click on button_Get asks the server for award levelIndex of templateID. For the
/// everyone's-welfare activity viplevel is the award's other value and goes with the request.
/// </summary>
public class OperationalActivityRewardItem : MonoBehaviour
{
    public UISprite sprite_Background;
    public UILabel label_Condition;
    public UIGrid grid_ItemBox;
    public UIButton button_Get;
    public UILabel btn_lab;
    public UILabel lab_cost;
    public GameObject gameObject_Receive;      // 已领取
    public GameObject m_pDiamond;              // only on some row prefabs
    public UISprite m_pyilingqu;               // 已领取 mark of the growth fund's boxes
    public List<ItemBox> ItemList = new List<ItemBox>();

    public IOActivityItem ioActivityItem;
    public ACTIVITY_TYPE templateID;
    public int levelIndex;
    public int viplevel;
    public int money;

    private void Awake()
    {
        EventDelegate.Add(button_Get.onClick, Button_GetOnClickHandler);
    }

    private void Button_GetOnClickHandler()
    {
        // The panel can stay open past the end time, so the status is checked at click time.
        if (OperationalActivityCore.GetOperationalActivityStatusByTime(ioActivityItem.start_time, ioActivityItem.end_time, ioActivityItem.type) != OperationalActivityStatus.Continued)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("2617"));
            return;
        }
        if (templateID == ACTIVITY_TYPE.ACTIVITY_TYPE_VIP_LIBAO)
        {
            if (NetData.mPlayerData.mVipLevel < viplevel)
            {
                Singleton<SystemTipsManager>.Instance.Alert("VIP等级不足,是否前往充值", GameAssistManager.DoAlertRechargeHandler);
                return;
            }
            if (NetData.mPlayerData.mDiamond < money)
            {
                Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_base24", money - NetData.mPlayerData.mDiamond), GameAssistManager.DoAlertRechargeHandler, Locallanguage.GetFormat("bu_008"));
                return;
            }
        }
        C2SActivityGetAward msg = new C2SActivityGetAward();
        msg.module_type = templateID;
        msg.level_index = levelIndex;
        msg.vip_level = viplevel;
        Messenger<C2SActivityGetAward>.Invoke(ClientNetEvent.C2SActivityGetAward.ToString(), msg);
    }
}
