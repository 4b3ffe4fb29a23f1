/*
 * Fills an energy tooltip with localized titles and a buy count, then refreshes two time labels
 * once a second through a TimerInterval entry keyed "TiLiTips". That entry is cleared on disable.
 * Both times come from the missing energy at 360 per point, minus GameCore's TiLiResetTime.
 */
using UnityEngine;

public class TiLiTips : ItemTipsBase, IItemTips
{
    public UISprite Spr_Bg;
    public UILabel Lab_Title_AllTime;
    public UILabel Lab_Title_IntervalTime;
    public UILabel Lab_Title_RecoverTime;
    public UILabel Lab_Title_BuyCount;

    private string _TitleAllTime = string.Empty;
    private string _TitleRecoverTime = string.Empty;

   
    private int _OnePointTime;
    private int _AllPointTime;
    private int _OffsetTime;

    /// <summary>
    /// The tips layout takes its size from the background sprite.
    /// </summary>
    public override float Height
    {
        get { return Spr_Bg.height; }
    }

    public override float Width
    {
        get { return Spr_Bg.width; }
    }

    public override void ChangeData(object info)
    {
        base.ChangeData(info);
        _TitleAllTime = Locallanguage.Get("co_075");
        _TitleRecoverTime = Locallanguage.Get("co_077");
        Lab_Title_IntervalTime.text = Locallanguage.Get("co_076");
        // Example: with 2 purchases and a VIP limit of 5, the label ends in "2/5".
        Lab_Title_BuyCount.text = Locallanguage.Get("co_078") + NetData.mPlayerData.mBuyStrengthCount + "/" + VipCore.GetEnergyBuyLimitNumber;
        InitUI();
    }

    void OnDisable()
    {
        Singleton<TimerInterval>.Instance.Clear("TiLiTips");
    }

    private void InitUI()
    {
        OnUpdateTiliTimeHandler();
        // The first refresh runs immediately, so the labels are filled before the first timer
        // tick.
        Singleton<TimerInterval>.Instance.Add("TiLiTips", OnUpdateTiliTimeHandler, 1.0f);
    }

    void OnUpdateTiliTimeHandler()
    {
        // Example: max 100 and current 97 give 3*360 = 1080. With TiLiResetTime 100, the
        // full-recovery label formats 980 and the next-point label formats 260.
        _AllPointTime = ((NetData.mPlayerData.mEnergy_Max - NetData.mPlayerData.mEnergy) * 360);
        _OnePointTime = 360;
        Lab_Title_AllTime.text = _TitleAllTime + CFTools.GetFormatTimeHMS((int) (_AllPointTime - Singleton<GameCore>.Instance.TiLiResetTime), ":");
        // At or above max energy the next-point base drops to 0.
        if (NetData.mPlayerData.mEnergy >= NetData.mPlayerData.mEnergy_Max) _OnePointTime = 0;
        Lab_Title_RecoverTime.text = _TitleRecoverTime + CFTools.GetFormatTime((int)(_OnePointTime - Singleton<GameCore>.Instance.TiLiResetTime), ":");
    }
}
