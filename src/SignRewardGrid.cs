/*
 * Draws one day of the monthly sign-in reward grid and forwards clicks and presses on it. setData
 * stores the day's SignModel and asks AwardCore whether the day is reached and claimable. It then
 * creates an item box from the reward string, moves the overlay sprites under that box, and picks
 * which overlays show. A click on a day that is both reached and claimable sends the claim
 * request. After a claim, SignRewardPanel calls setGetState, which clears the claimable flag and
 * shows the gray and gou overlays. Pressing shows the day's item tip and releasing clears it.
 */
using game.module.award;
using UnityEngine;
using System.Collections.Generic;

public class SignRewardGrid : MonoBehaviour
{
    public UISprite grayPic;
    public UISprite lightPic;
    public UISprite gouPic;
    public UISprite vipAwardPic;
    public UILabel viplable;

    private ItemBox _gridItem;
    private int _day = 0;
    private int _itemId = 0;
    private bool _isSign =false;
    private bool _isGet = false;
    private int _itemNum = 0;
    private bool _isGray = false;
    private SignModel _data;
    private bool _isCanSign;     //是否可以签到
    private bool _isReach;       //当前天数是否应该领取
    private bool _canGetAward;
    void Start()
    {
        
    }

    void OnEnable()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// 改数据
    /// </summary>
    /// <param name="day">天数  也就是第几天</param>
    /// <param name="data">签到数据</param>
    public void setData(int day, SignModel data)
    {
        _day = day;
        _data = data;                    //存储数据
        // Both flags are cached from AwardCore and are not refreshed until setData runs again.
        _isReach = Singleton<AwardCore>.Instance.IsReach(day);
        _canGetAward = Singleton<AwardCore>.Instance.CanGetAward(day);
        if (_canGetAward)
        {
            // The panel builds days in ascending order, so when several days are claimable the
            // last one written here is the value AwardCore keeps.
            Singleton<AwardCore>.Instance.awardDay = day;     //点领取也会传天数过去
        }
        // A new item box is created under this grid on every call.
        _gridItem = Singleton<HudManager>.Instance.CreateItemBox(transform, Vector3.zero,false);
        string itemids = data.item;
        int vipNumber = data.viplv;
        // The reward string is split on '|', with entry 0 as the item id and entry 1 as the count;
        // a string with fewer than two parts throws here.
        List<int> itemNum = CFTools.AddIntList(itemids, '|');
        _itemId = itemNum[0];
        _itemNum = itemNum[1];

        _gridItem.ChangeData(itemNum[0], itemNum[1], GridItemNumType.Custom);
        _gridItem.gameObject.SetActive(true);
        // Re-parenting the overlays under the item box keeps them positioned and drawn with it.
        grayPic.transform.parent = _gridItem.gameObject.transform;
        gouPic.transform.parent = _gridItem.gameObject.transform;

        if (vipNumber > 0)
        {
            vipAwardPic.gameObject.SetActive(true);
            viplable.text = "V" + vipNumber + " x2";
            vipAwardPic.transform.parent = _gridItem.gameObject.transform;   //有Vlv的也会加上vip标志
            viplable.transform.parent = _gridItem.gameObject.transform;
            lightPic.transform.parent = _gridItem.gameObject.transform;
            // In the VIP case depths climb by 2 from the box's selection sprite: with that at 10,
            // light is 10, vip 12, label 14, gray 16 and gou 18, so gou sits on top.
            lightPic.depth = _gridItem.Spr_Selected.depth;
            vipAwardPic.depth = lightPic.depth + 2;
            viplable.depth = vipAwardPic.depth + 2;
            grayPic.depth = viplable.depth + 2;
            gouPic.depth = grayPic.depth + 2;
        }

        // Three display states: not reached hides all overlays, reached and claimable shows only
        // lightPic, and reached but not claimable shows gray and gou.
        setState(_isReach, _canGetAward);
        _gridItem.OnPressHandler = OnItemBoxPressHandler;
        _gridItem.OnClickHandler = OnItemBoxClickHandler;
        _gridItem.SetCanShowItemTip = false;
    }
    
    //提供接口改变状态，领取奖励后改状态
    public void setGetState(bool get)
    {
        // With false, only the flag is cleared and the overlays stay as they were.
        _canGetAward = false;             //是否可以领取改为false
        if (get)
        {
            if (null != grayPic.gameObject)
            {
                grayPic.gameObject.SetActive(true);
            }
            if (null != gouPic.gameObject)
            {
                gouPic.gameObject.SetActive(true);
            }
        }
    }

    private void setState(bool reach,bool canget)
    {
        if (!reach)
        {
            if (null != grayPic.gameObject)
            {
                grayPic.gameObject.SetActive(false);
            }
            if (null != lightPic.gameObject)
            {
                lightPic.gameObject.SetActive(false);
            }
            if (null != gouPic.gameObject)
            {
                gouPic.gameObject.SetActive(false);
            }
        }
        else
        {
            if (canget)    //如果当前天数为签到截至日
            {
                if (null != grayPic.gameObject)
                {
                    grayPic.gameObject.SetActive(false);
                }

                if (null != lightPic.gameObject)
                {
                    lightPic.gameObject.SetActive(true);
                }
                if (null != gouPic.gameObject)
                {
                    gouPic.gameObject.SetActive(false);
                }
            }
            else
            {
                if (null != grayPic.gameObject)
                {
                    grayPic.gameObject.SetActive(true);
                }

                if (null != lightPic.gameObject)
                {
                    lightPic.gameObject.SetActive(false);
                }
                if (null != gouPic.gameObject)
                {
                    gouPic.gameObject.SetActive(true);
                }
            }
        }
    }

    private void OnItemBoxClickHandler(ItemBox obj)
    {
        // Both flags must hold; once setGetState clears _canGetAward, further clicks send nothing.
        if(_isReach&&_canGetAward)
        {
            Singleton<AwardCore>.Instance.SendMsgGetAward();
        }
    }

    private void OnItemBoxPressHandler(ItemBox obj, bool state, MouseAction mouseAction)
    {
        if (state)
        {
            // The tip shows the stored SignModel above the item box, and the release branch
            // removes it by the same transform.
            Singleton<ItemTipsManager>.Instance.Show(_data, _gridItem.transform, ItemTipsType.SignItemTips, TipsPositionType.TopCenter, Vector2.zero);
        }
        else
        {
            Singleton<ItemTipsManager>.Instance.Clear(_gridItem.transform);
        }
    }

}
