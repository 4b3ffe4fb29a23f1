/*
 * Runs the monthly sign-in panel. It builds one SignRewardGrid per entry of AwardCore's month
 * data, enables the claim button only for a pending award day, and reacts to award messages.
 * Listeners registered in Awake open the plain or VIP day reward popup, mark a claimed day in the
 * grid, and show a reward tip. ChangeData rebuilds the grid from scratch, and OnEnable hides both
 * popups and refreshes the claim button.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using game.module.award;
using Object = UnityEngine.Object;

public class SignRewardPanel : MonoBehaviour
{
    public UILabel signLable;
    public GameObject getAwardBtn;

    public SignRewardGrid signRewardGrid;
    public DayReward rewardDescription;
    public VipDayReward vipReward;

    private SignRewardGrid _signRewardGrid = null;
    /// <summary>
    /// Index i holds day i + 1, which ChangeGridState relies on.
    /// </summary>
    private List<SignRewardGrid> _girdList = new List<SignRewardGrid>();

    void OnEnable()
    {
        rewardDescription.gameObject.SetActive(false);
        vipReward.gameObject.SetActive(false);
        InitBtn();
    }

    void Start()
    {

    }

    void Update()
    {
    }

    /// <summary>
    /// The listeners are added in Awake. They are removed in Ondisable, which OnDestroy calls, so
    /// they stay registered while the panel is only disabled.
    /// </summary>
    private void Awake()
    {
        Messenger<int>.AddListener(AwardChannel.Get(AwardMsg.OpenDayRewardPanel), OnClickHandler);
        Messenger<int>.AddListener(AwardChannel.Get(AwardMsg.SignAwardGet), ChangeGridState);
        Messenger<SignModel>.AddListener(AwardChannel.Get(AwardMsg.ShowTips), ShowTips);

        UIEventListener.Get(getAwardBtn).onClick = getAwardHandler;
    }

    void OnDestroy()
    {
        Ondisable();
    }

    void Ondisable()
    {
        Messenger<int>.RemoveListener(AwardChannel.Get(AwardMsg.OpenDayRewardPanel), OnClickHandler);
        Messenger<int>.RemoveListener(AwardChannel.Get(AwardMsg.SignAwardGet), ChangeGridState);
        Messenger<SignModel>.RemoveListener(AwardChannel.Get(AwardMsg.ShowTips), ShowTips);

    }

    private void InitBtn()              //控制领取奖品的按钮的显示
    {
        // The button is grayed and unclickable when awardDay is 0 or equals s2CListSign.site; any
        // other value enables it.
        if(Singleton<AwardCore>.Instance.awardDay == Singleton<AwardCore>.Instance.s2CListSign.site||
           Singleton<AwardCore>.Instance.awardDay == 0)
        {
            getAwardBtn.GetComponent<BoxCollider>().enabled = false;
            getAwardBtn.GetComponent<UISprite>().color = new Color(0f,1f,1f);    //显示为灰
        }
        else
        {
            getAwardBtn.GetComponent<BoxCollider>().enabled = true;
            getAwardBtn.GetComponent<UISprite>().color = Color.white;
        }
    }

    public void ChangeData(S2CListSign msg)
    {
        signLable.text = string.Format(Locallanguage.Get("award_04"), Singleton<AwardCore>.Instance.s2CListSign.getSignSite);
        CreateGridList();
    }

    private void getAwardHandler(GameObject target)
    {
        // Sends the same request that a click on a claimable grid cell sends.
        Singleton<AwardCore>.Instance.SendMsgGetAward();
    }

    private void clearGridList()
    {
        for (int i = 0; i < _girdList.Count; i++)
        {
            // Each earlier cell is destroyed before the list is emptied, so a rebuild never stacks
            // new cells on old ones.
            NGUITools.Destroy(_girdList[i].gameObject);
        }

        _girdList.Clear();
    }

    private void CreateGridList()
    {
        clearGridList();
        for (int i = 0; i < Singleton<AwardCore>.Instance.theMonthData.Count; i++)
        {
            GameObject tempObj = Instantiate(signRewardGrid.gameObject) as GameObject;
            tempObj.SetActive(true);
            tempObj.transform.parent = transform;       
            tempObj.transform.localScale = new Vector3(0.98f, 0.98f, 0.98f);
            // Eight columns 112 apart and rows 114 apart: i = 9 is column 1, row 1, placed at x
            // -276, y 55.
            tempObj.transform.localPosition = new Vector3(-388f + (i % 8) * 112f, 169 - (i / 8) * 114f, 0);
            _signRewardGrid = tempObj.GetComponent<SignRewardGrid>();
            // Days are 1-based, so the first entry becomes day 1.
            _signRewardGrid.setData(i + 1, Singleton<AwardCore>.Instance.theMonthData[i]);
            _girdList.Add(_signRewardGrid);
        }
    }

    private void ChangeGridState(int day)
    {
        // day 1 maps to _girdList[0]; a day outside 1..count throws ArgumentOutOfRangeException.
        _girdList[day - 1].setGetState(true);
        // Rechecks the claim button against AwardCore's current awardDay and site.
        InitBtn();
    }

    private void OnClickHandler(int day)
    {
        SignModel tempModel = Singleton<AwardCore>.Instance.getTheDayData(day);
        // Any VIP level above zero routes to the VIP popup; level 0 uses the plain reward
        // description.
        if(tempModel.viplv > 0)
        {
            vipReward.gameObject.SetActive(true);
            vipReward.SetData(tempModel,day);
        }
        else
        {
            rewardDescription.gameObject.SetActive(true);
            rewardDescription.SetData(tempModel, day);
        }
    }

    private void ShowTips(SignModel data)
    {
        int day = Singleton<AwardCore>.Instance.getWhichDay(data);
        // Going through the instance property creates the tip panel on first use.
        SignTipsPanel.instance.ShowTips(data, day);
        SignTipsPanel.instance.gameObject.transform.localPosition = Vector3.one;
    }

}
