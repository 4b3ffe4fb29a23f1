/*
 * Notice for a shop unlock. ChangeData stores a ShopTabType, and InitUI picks the description for
 * the Black or Hollow tab and sets the shop tip count to 0. The OK button closes the notice and
 * then navigates. During a guide it goes to the lobby and unloads unused assets; otherwise it
 * clears the back stack and opens the shop on the stored tab from the lobby.
 */
using UnityEngine;

/// <summary>
/// 解锁功能提示
/// </summary>
public class UnclockShopContent : FunctionNoticeBase, IFunctionNotice
{
    public UILabel Lab_Desc                                       = null;
    public UIButton Btn_Ok                                        = null;
    private ShopTabType _ShopType                                 = ShopTabType.Null;
    
    public override void InitEnable()
    {
        base.InitEnable();
        // Hooked on each enable, in addition to the close handlers set in InitStart.
        UIEventListener.Get(Btn_Ok.gameObject).onClick = OnBtnOkClickHandler;
    }

    public override void InitStart()
    {
        base.InitStart();
    }

    public override void InitDisable()
    {
        base.InitDisable();
    }

    public override GameObject Content
    {
        get
        {
            return gameObject;
        }
    }

    public override FunctionNoticeType FunctionNoticeType
    {
        get
        {
            return FunctionNoticeType.UnclockFunctionContent;
        }
    }

    public override int Width
    {
        get
        {
            return 1280;
        }
    }

    public void ChangeData(ShopTabType shopType)
    {
        _ShopType = shopType;
        InitUI();
    }

    public override void ChangeData(params object[] args)
    {
        base.ChangeData(args);
        // Expects args[0] to be a ShopTabType.
        _ShopType = (ShopTabType)args[0];
        InitUI();
    }

    private void InitUI()
    {
        // Tabs other than Black and Hollow leave the label text unchanged.
        if (_ShopType == ShopTabType.Black)
        {
            Lab_Desc.text = Locallanguage.Get("sy_store28");
        }
        else if (_ShopType == ShopTabType.Hollow)
        {
            Lab_Desc.text = Locallanguage.Get("sy_store29");
        }
        GameAssistManager.SetMainTipsCount(MainModuleType.Shop, PartType.Shop, 0);
    }

    private void OnBtnOkClickHandler(GameObject go)
    {
        // Closes first, so the panel receives the notice before the scene changes.
        OnBtnCloseClickHandler(go);
        if (Singleton<ModuleGuideManager>.Instance.IsGuiding())//来自新手引导
        {
            Singleton<GameStatus>.Instance.Go(PartType.Lobby);
            Resources.UnloadUnusedAssets();
        }
        else
        {
            Singleton<BacktrackManager>.Instance.ClearStack();
            GameAssistManager.GoLobbyAndOpenUI(PartType.Shop, _ShopType);
        }
    }
}
