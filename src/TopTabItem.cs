/*
 * Shows one currency or stamina counter in the top bar. ChangeData sets the type, icon and plus
 * sign and refreshes the number. Press or click input on the background either shows the stamina
 * tooltip or runs the type's action. Press handling is registered with PressManager while enabled
 * and removed when disabled.
 */
using UnityEngine;

public class TopTabItem : MonoBehaviour
{
    public UISprite Spr_Bg;
    public UISprite Spr_Icon;
    public UISprite Spr_Plus;
    public UILabel Lbl_Num;
    public Transform Obj_Effect;

    private TopTabType _topTabType;
    private ItemsModel _moneyItem;
    private BoxCollider _BoxCollider;

    void Start()
    {
       
    }
    void OnEnable()
    {
        Obj_Effect.gameObject.SetActive(false);
        Singleton<PressManager>.Instance.Register(Spr_Bg.gameObject, OnGoPressedHandler, 0.8f, 0.8f, null, ExecuteType.All);

    }
    void OnDisable()
    {
        Singleton<PressManager>.Instance.Unregister(Spr_Bg.gameObject);
        // Reapplies the icon, plus sign and number for the stored type.
        ChangeData(_topTabType);
    }

    public void ChangeData(TopTabType topTabType)
    {
        _topTabType = topTabType;
        if (_topTabType != TopTabType.Tili) {
            // Non-stamina types use their enum value as the items-table id to get the icon sprite.
            _moneyItem = CTable<int, ItemsModel, ItemsList>.Find((int)_topTabType);
            Spr_Icon.spriteName = _moneyItem.icon;
        }
        else
        {
            Spr_Icon.spriteName = "shandian";
        }
        Spr_Icon.MakePixelPerfect();
        HidePlusBtn();
        Refresh();
    }
    private void HidePlusBtn()
    {
        // Only these three coin types hide the plus sign.
        if (_topTabType == TopTabType.CourageCoin || _topTabType == TopTabType.JusticeCoin || _topTabType == TopTabType.SkyCoin)
        {
            Spr_Plus.gameObject.SetActive(false);
        }
        else
        {
            Spr_Plus.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 刷新数字
    /// </summary>
    public void Refresh()
    {

        if (_topTabType == TopTabType.Tili)
        {
            // The effect shows while stamina is below the TiliMinTip threshold and the tip has not
            // yet been acknowledged by a click. The label reads current over maximum, for example
            // 45/120.
            Obj_Effect.gameObject.SetActive(
                NetData.mPlayerData.mEnergy < Singleton<OtherCore>.Instance.GetInt(OtherRatioType.TiliMinTip) && !Singleton<GameCore>.Instance.TiLiHasTip);
            Lbl_Num.text = NetData.mPlayerData.mEnergy.ToString() + "/" + NetData.mPlayerData.mEnergy_Max.ToString();
        }
        else
        {
            int _num = GameAssistManager.GetMoney((int)_topTabType);
            
            Lbl_Num.text = CFTools.GetMoneyByFormat(_num) + string.Empty;
        }
    }
    private void OnGoPressedHandler(GameObject go, bool isPressed,MouseAction mouseAction)
    {
        // On stamina, a press shows its tooltip; on other types, a release acts as a click. A
        // Click action always runs the click handler.
        if (mouseAction == MouseAction.Press)
        {
            if (isPressed)
            {
                if (_topTabType == TopTabType.Tili)
                {
                    Singleton<ItemTipsManager>.Instance.Show(
                    string.Empty,
                    Spr_Bg.transform,
                    ItemTipsType.TiLiTips, 
                    TipsPositionType.BottomLeft,
                    new Vector2(-350, -10));
                }
            }
            else
            {
                if (_topTabType != TopTabType.Tili)
                {
                    OnGoClickedHandler();
                }
            }
        }
        else if (mouseAction == MouseAction.Click)
        {
            OnGoClickedHandler();
        }



        // Any release on the stamina tab removes its tooltip, whichever action was reported.
        if (!isPressed)
        {
            if (_topTabType == TopTabType.Tili)
            {
                Singleton<ItemTipsManager>.Instance.Clear(Spr_Bg.transform);
            }
        }
    }
    private void OnGoClickedHandler()
    {
        switch (_topTabType)
        {
            case TopTabType.Tili:
                // Marking the tip as seen keeps Refresh from showing the effect again.
                Singleton<GameCore>.Instance.TiLiHasTip = true;
                Obj_Effect.gameObject.SetActive(false);

                GameAssistManager.DoEnergy();
                break;
            case TopTabType.GoldCoin:
                // Goes to the screen and clears the BacktrackManager stack for that same screen.
                Singleton<GameStatus>.Instance.Go(PartType.MoneyTree);
                Singleton<BacktrackManager>.Instance.ClearStack(PartType.MoneyTree);
                break;
                
            case TopTabType.Diamond:
                Singleton<GameStatus>.Instance.Go(PartType.Recharge);
                Singleton<BacktrackManager>.Instance.ClearStack(PartType.Recharge);
                break;
            // These types have no click action.
            case TopTabType.CourageCoin:
                break;
            case TopTabType.JusticeCoin:
                break;
            case TopTabType.SkyCoin:
                break;
            case TopTabType.ExpCoin:
                break;
            default:
                break;
        }
    }
}
