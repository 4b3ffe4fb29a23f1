/*
 * Drives the blue turntable view: a single-draw button, a ten-draw button, and a countdown to the
 * next free single draw. InitUI fills the texts, runs OnUpdateTimeHandler once, and then repeats
 * it on a named timer. When the remaining time reaches zero, the single-draw price label shows the
 * free text instead. A click compares that label against the free text to decide whether the
 * single draw costs 0.
 */
using UnityEngine;

/// 蓝色转盘
public class TurntableItemBlue : TurntableItemBase
{
    public Transform Obj_Effect;
    public UILabel Lab_Time;
    public UILabel Lab_FreeNum;
    public UILabel Lab_Money_0;
    public UILabel Lab_Money_1;
    public UILabel Lab_Btn_0;
    public UILabel Lab_Btn_1;
    public UIButton Btn_Summon_0;
    public UIButton Btn_Summon_1;
    public UISprite Spr_CircleTips;

    protected override void InitAwake()
    {
        base.InitAwake();
    }

    protected override void InitOnEnable()
    {
        base.InitOnEnable();
        // Tags the single-draw button with a name each time the view is enabled.
        Singleton<NameManager>.Instance.SetName(Btn_Summon_0.gameObject, "bluePanel_sel");
    }

    protected override void InitStart()
    {
        base.InitStart();
        // The ten-draw price is set once; the single-draw price is set by the countdown handler.
        Lab_Money_1.text = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.timeTurnTable_blue_call_ten);

        Lab_Btn_0.text = Locallanguage.Get("bu_043");
        Lab_Btn_1.text = Locallanguage.GetFormat("bu_031", 10);

        UIEventListener.Get(Btn_Summon_0.gameObject).onClick = OnBtnClickHandler;
        UIEventListener.Get(Btn_Summon_1.gameObject).onClick = OnBtnClickHandler;
    }

    protected override void InitUpdate()
    {
        base.InitUpdate();
    }

    protected override void InitOnDisable()
    {
        base.InitOnDisable();
    }

    protected override void InitUI()
    {
        base.InitUI();
        Lab_Title.text = Locallanguage.Get("sy_chest10" + (int)(mTurntableType));
        // Wraps the number 10 in color markup inside the localized description.
        Lab_Desc.text = Locallanguage.GetFormat("sy_chest06", "[7ebf63]" + 10 + "[-]");
        Lab_FreeNum.text = _BallData.mTodayFreeCount + "/" + _BallData.FreeTotalCount;

        // The free counter is filled but kept hidden; the circle tip is shown only once SetFreeUI
        // runs.
        Lab_FreeNum.gameObject.SetActive(false);
        Spr_CircleTips.gameObject.SetActive(false);
        OnUpdateTimeHandler();
        // The key matches the one the base class clears. Max(remaining, 1) makes the timer run at
        // least once, even when the time is already up.
        Singleton<TimerInterval>.Instance.Add("OnUpdateTimeHandler_" + mTurntableType.ToString(), OnUpdateTimeHandler, 0.5f, 0, Mathf.Max(_BallData.RemineTime, 1));
    }

    private void OnUpdateTimeHandler()
    {
        // Skips updates while the view is inactive.
        if (!gameObject.activeSelf)
        { return; }
        if (_BallData.RemineTime <= 0)
        {
            SetFreeUI();
        }
        else
        {
            Lab_Time.gameObject.SetActive(true);
            Obj_Effect.gameObject.SetActive(false);
            Lab_Time.text = Locallanguage.GetFormat("sy_chest09", CFTools.GetFormatTimeHMS(_BallData.RemineTime, ":"));
            Lab_Money_0.text = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.timeTurnTable_blue_call_one);
        }
    }

    private void SetFreeUI()
    {
        Lab_Money_0.text = Locallanguage.Get("sy_chest08");
        Lab_Time.gameObject.SetActive(false);
        Obj_Effect.gameObject.SetActive(true);
        Spr_CircleTips.gameObject.SetActive(true);
    }

    void OnBtnClickHandler(GameObject go)
    {
        int money = 0;
        if (go == Btn_Summon_0.gameObject) // 单抽
        {
            // Free state is detected by comparing the label text with the localized free string,
            // so a single draw costs 0 only after SetFreeUI has run.
            if (Lab_Money_0.text == Locallanguage.Get("sy_chest08"))
            { money = 0; }
            else
            { money = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.timeTurnTable_blue_call_one); }
            mCallCount = 1;
        }
        else if (go == Btn_Summon_1.gameObject) // 十连抽
        {
            money = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.timeTurnTable_blue_call_ten);
            mCallCount = 10;
        }
        // If neither button matches, money stays 0 and mCallCount keeps its previous value.
        SendOpenBoxPanel(mCallCount, money);
    }
}
