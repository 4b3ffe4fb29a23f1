/*
 * Shows the results of a turntable draw and replays them as an animation. ChangeData copies the
 * results from TimeTurntableCore and sets the cost icon, price and button text for a repeat draw.
 * It then fills the grid with up to ten placeholder boxes. Once the grid repositions, the
 * placeholders are hidden and revealed one by one: a flying copy spawns above, a hero or
 * stone-to-hero result first opens the award panel, and the copy tweens onto its placeholder.
 * After the last box lands, a page switch lets the user browse all results ten at a time, and the
 * repeat-draw controls and the owner's close button reappear.
 */
using System.Collections.Generic;
using UnityEngine;
using game.module.question;

/// 抽奖结果界面
public class CallResultPanel : BasePanelScript
{
    public UILabel Lab_Money;
    public UILabel Lab_Btn;
    public UISprite Spr_Icon;
    public UIButton Btn_Summon;

    public GameObject Obj_Summon;
    public UIGrid Grid_Boxs;

    /// <summary>
    /// Called with false when a result set starts showing and with true once the reveal ends, so
    /// the owner can hide its close button during the animation.
    /// </summary>
    public Callback<bool> OnShowCloseBtnHandler;
    /// <summary>
    /// Invoked by the repeat-draw button after it hides the page switch and the repeat-draw group.
    /// </summary>
    public Callback OnOnceAgainHandler;

    private TurntableType _TurntableType;
    private int _Count;
    private GameObject _CurBox;
    /// <summary>
    /// Index of the result being revealed; shared by UpdateNextGridPosition, StartBoxTween and
    /// MoveFinishHandler, and reset to 0 when the sequence ends.
    /// </summary>
    private int _tweenIndex;
    /// <summary>
    /// Duration in seconds of each fly-in; the move, scale and rotate tweens all use it.
    /// </summary>
    private float _tweenTime = 0.15f;
    private DataSwitch _pageSwitch;

    /// <summary>
    /// The panel's own list of the core's current results; the reveal and paging both index into
    /// it.
    /// </summary>
    private List<CallResultData> _CallResultDataList = new List<CallResultData>();
    /// <summary>
    /// Boxes currently in the grid; during the first-page reveal, entry i corresponds to result i.
    /// </summary>
    private List<BoxBase> _BoxList = new List<BoxBase>();

    void OnEnable()
    {
        // The repeat-draw group stays hidden until TweenOver.
        Obj_Summon.gameObject.SetActive(false);
        UIEventListener.Get(Btn_Summon.gameObject).onClick = OnBtnSummonClickHandler;
    }

    void OnDisable()
    {
        // Releases the page switch that CreatePageSwitch registers under this same key.
        Singleton<DataSwitchManager>.Instance.Clear("CallItemsPanel");
        ClearBoxList();
    }

    public void ChangeData(TurntableType turntableType, int count)
    {
        _TurntableType = turntableType;
        _Count = count;
        ClearBoxList();
        _CallResultDataList.Clear();
        // Copies the core's current results into this panel's list before any box is built.
        _CallResultDataList.AddRange(Singleton<TimeTurntableCore>.Instance.GetCallResultDataList);
        if (OnShowCloseBtnHandler != null)
        { OnShowCloseBtnHandler(false); }
        if (turntableType == TurntableType.Green)
        {
            Spr_Icon.spriteName = "gold";
            // Green single draws use the one-draw price. For other counts, 10 uses the ten-draw
            // price and anything else uses the thirty-draw price. For example, a count of 30 shows
            // the thirty price and "bu_030" formatted with 30.
            if (_Count == 1)
            {
                Lab_Btn.text = Locallanguage.Get("bu_042");
                Lab_Money.text = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.timeTurnTable_green_call_one);
            }
            else
            {
                if (_Count == 10)
                { Lab_Money.text = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.timeTurnTable_green_call_ten); }
                else
                { Lab_Money.text = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.timeTurnTable_green_call_thirty); }
                Lab_Btn.text = Locallanguage.GetFormat("bu_030", _Count);
            }
        }
        else if (turntableType == TurntableType.Blue)
        {
            // Blue uses the one-draw price only for a count of 1; every other count shows the
            // ten-draw price.
            Spr_Icon.spriteName = "diamond";
            if (_Count == 1)
            {
                Lab_Btn.text = Locallanguage.Get("bu_042");
                Lab_Money.text = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.timeTurnTable_blue_call_one);
            }
            else
            {
                Lab_Money.text = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.timeTurnTable_blue_call_ten);
                Lab_Btn.text = Locallanguage.GetFormat("bu_030", _Count);
            }
        }
        else if (turntableType == TurntableType.Purple)
        {
            // Purple always shows the one-draw price and label, whatever the count.
            Spr_Icon.spriteName = "diamond";
            Lab_Money.text = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.timeTurnTable_purple_call_one);
            Lab_Btn.text = Locallanguage.Get("bu_042");
        }
        CreateGridList();
    }

    private void CreateGridList()
    {
        BoxBase mBoxBase;
        // Only the first page is animated, capped at ten. With 25 results, 10 boxes are built and
        // the rest are reached by paging.
        int num = Mathf.Min(_CallResultDataList.Count, 10);
        for (int i = 0; i < num; i++)
        {
            CallResultData mData = _CallResultDataList[i];
            if (mData.mIsHero)
            {
                HeroBox mHeroBox = Singleton<HudManager>.Instance.CreateHeroBox(Grid_Boxs.transform, Vector3.zero);
                // Hero boxes are shrunk to 0.85; every hero box built in this panel uses the same
                // scale.
                mHeroBox.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
                mHeroBox.ChangeData(mData.mTemplateId, HeroGridType.Hero, 1);
                mBoxBase = mHeroBox.GetComponent<BoxBase>();
                mBoxBase.mBoxType = BoxType.HeroBox;
            }
            else
            {
                ItemBox mItemBox = Singleton<HudManager>.Instance.CreateItemBox(Grid_Boxs.transform, Vector3.zero);
                mItemBox.ChangeData(mData.mTemplateId, mData.mCount, GridItemNumType.Custom);
                mBoxBase = mItemBox.GetComponent<BoxBase>();
                // 1 英雄   2 装备   3 将魂
                if ((mItemBox.ItemsTableData.items.type == 3 && mData.mCount >= 5))
                {
                    mBoxBase.mBoxType = BoxType.StoneToHero;
                }
                else
                {
                    mBoxBase.mBoxType = BoxType.ItemBox;
                }
            }
            // Stores id and count on the placeholder so the reveal can build a matching flying
            // copy.
            mBoxBase.mId = mData.mTemplateId;
            mBoxBase.mCount = mData.mCount;
            _BoxList.Add(mBoxBase);
        }
        // Exactly six results give one row of six; any other count uses rows of five, so ten
        // results form two rows.
        Grid_Boxs.maxPerLine = num == 6 ? 6 : 5;
        Grid_Boxs.enabled = true;
        Grid_Boxs.Reposition();
        // The reveal starts from OnRepositionHandler once the grid reports a reposition.
        Grid_Boxs.onReposition = OnRepositionHandler;
    }

    private void OnRepositionHandler()
    {
        // Unhooks itself so later repositions, such as when paging, do not restart the reveal.
        Grid_Boxs.onReposition = null;
        Grid_Boxs.transform.localPosition = new Vector3(0, -180, 0);
        // Hides every placeholder; each one is shown again when its flying copy lands in
        // MoveFinishHandler.
        for (int i = 0; i < _BoxList.Count; i++)
        { _BoxList[i].gameObject.SetActive(false); }
        UpdateNextGridPosition();
    }

    /// 更新下一个格子的坐标
    public void UpdateNextGridPosition()
    {
        // Running past the list resets the index and stops without starting any tween.
        if (_tweenIndex >= _BoxList.Count)
        {
            _tweenIndex = 0;
            return;
        }
        // Builds the flying copy as a child of the panel, not the grid, so it can travel from
        // above into the grid.
        if (_BoxList[_tweenIndex].mBoxType == BoxType.ItemBox || _BoxList[_tweenIndex].mBoxType == BoxType.StoneToHero)
        {
            ItemBox mItemBox = Singleton<HudManager>.Instance.CreateItemBox(transform, Vector3.zero);
            // Takes the count from the result list at the same index, which lines up with _BoxList
            // during the first-page reveal.
            mItemBox.ChangeData(_BoxList[_tweenIndex].mId, _CallResultDataList[_tweenIndex].mCount, GridItemNumType.Custom);
            _CurBox = mItemBox.gameObject;
        }
        else
        {
            HeroBox mHeroBox = Singleton<HudManager>.Instance.CreateHeroBox(transform, Vector3.zero);
            mHeroBox.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            mHeroBox.ChangeData(_BoxList[_tweenIndex].mId, HeroGridType.Hero, 1);
            _CurBox = mHeroBox.gameObject;
        }
        // The copy starts at zero scale, 140 units above, rotated half a turn, and StartBoxTween
        // brings it into place.
        _CurBox.transform.localScale = new Vector3(0, 0, 0); // 可调
        _CurBox.transform.localPosition = new Vector3(0, 140, 0); // 可调
        _CurBox.transform.localRotation = Quaternion.Euler(0, 0, -180);
        // A hero waits for the award panel: StartBoxTween runs only when that panel's close
        // handler fires.
        if (_BoxList[_tweenIndex].mBoxType == BoxType.HeroBox)
        {
            AwardHeroPanel.Instance.Push(_BoxList[_tweenIndex].mId);
            AwardHeroPanel.Instance.OnCloseHandler = StartBoxTween;
        }
        else if (_BoxList[_tweenIndex].mBoxType == BoxType.StoneToHero)
        {
            // Star is the count divided by 5 with integer division, so 12 stones give star 2. The
            // hero pushed is TimeTurntableCore.heroid, not the box id.
            AwardHeroPanel.Instance.star = _BoxList[_tweenIndex].mCount / 5;
            AwardHeroPanel.Instance.Push(Singleton<TimeTurntableCore>.Instance.heroid);
            AwardHeroPanel.Instance.OnCloseHandler = StartBoxTween;
            ProtoItemInfo item = new ProtoItemInfo();
            item.template_id = _BoxList[_tweenIndex].mId;
            item.count = _BoxList[_tweenIndex].mCount;
            // Also shows the stone item itself on the hero award UI.
            var uiHero = UIManager.mInstance.GetTarget<AwardUIHeroPanel>(HudType.AwardUIHeroPanel);
            uiHero.ShowItem(item);
            // Star returns to -1 once the push and the item display are done.
            AwardHeroPanel.Instance.star = -1;
        }

        else
        {
            // Plain items fly in at once, with no award panel.
            StartBoxTween();
        }
    }

    private void StartBoxTween()
    {
        // Moves to the placeholder's world position. Only this tween has a completion callback,
        // which passes the flying copy to MoveFinishHandler on this panel.
        iTween.MoveTo(_CurBox.gameObject, iTween.Hash("position", _BoxList[_tweenIndex].transform.position, "islocal", false, "time", _tweenTime, "oncomplete", "MoveFinishHandler", "oncompleteparams", _CurBox, "oncompletetarget", gameObject));
        iTween.ScaleTo(_CurBox.gameObject, iTween.Hash("scale", Vector3.one, "time", _tweenTime, "islocal", true, "oncompletetarget", gameObject));
        iTween.RotateTo(_CurBox.gameObject, iTween.Hash("rotation", Vector3.one, "time", _tweenTime, "islocal", true, "oncompletetarget", gameObject));
    }

    private void MoveFinishHandler(GameObject effectItem)
    {
        // The copy is destroyed and the placeholder it was heading for becomes visible.
        GameObject.Destroy(effectItem);
        if (_tweenIndex < _BoxList.Count)
        { _BoxList[_tweenIndex].gameObject.SetActive(true); }
        // Advances the shared index, then either continues the chain or finishes when every box
        // has landed.
        _tweenIndex++;
        if (_tweenIndex >= _BoxList.Count) // 结束
        {
            TweenOver();
        }
        else
        {
            UpdateNextGridPosition();
        }
    }

    private void TweenOver()
    {
        // Resets the index so a later ChangeData reveals from the first box again.
        _tweenIndex = 0;
        CreatePageSwitch();
        _pageSwitch.gameObject.SetActive(true);
        Obj_Summon.gameObject.SetActive(true);
        if (OnShowCloseBtnHandler != null)
        { OnShowCloseBtnHandler(true); }
    }

    /// 创建开关按钮
    private void CreatePageSwitch()
    {
        if (_pageSwitch == null)
        {
            // Created only once and then reused; its key matches the one cleared in OnDisable.
            _pageSwitch = Singleton<DataSwitchManager>.Instance.PageSwitch("PageSwitch", transform, "CallItemsPanel", new Vector3(0f, -175f, 0f));
            _pageSwitch.InitUI(OnPageChangeHandler, DSCallbackType.PageNum, 800, false, DSShowCondition.OnlyIfNeeded, false);
        }
        // Total results with ten per page, starting on page 1; for example, 25 results give three
        // pages.
        _pageSwitch.ChangeData(_CallResultDataList.Count, 10, 1);
    }

    private void OnPageChangeHandler(int curPage, int maxPage)
    {
        // Rebuilds the grid for the chosen page with no animation; the boxes appear directly.
        ClearBoxList();
        Grid_Boxs.enabled = true;
        Grid_Boxs.transform.localPosition = new Vector3(0, -180, 0);
        int index = 0;
        for (int i = 0; i < 10; i++)
        {
            // Page 3 with 25 results covers indices 20 to 24 and breaks when it reaches 25.
            index = ((curPage - 1) * 10) + i;
            if (index >= _CallResultDataList.Count)
            { break; }
            GameObject mItemObj;
            // Unlike CreateGridList, no StoneToHero marking and no id or count are set on these
            // boxes.
            if (!_CallResultDataList[index].mIsHero)
            {
                ItemBox mItemBox = Singleton<HudManager>.Instance.CreateItemBox(Grid_Boxs.transform, Vector3.zero);
                mItemBox.ChangeData(_CallResultDataList[index].mTemplateId, _CallResultDataList[index].mCount, GridItemNumType.Custom);
                mItemObj = mItemBox.gameObject;
            }
            else
            {
                HeroBox mHeroBox = Singleton<HudManager>.Instance.CreateHeroBox(Grid_Boxs.transform, Vector3.zero);
                mHeroBox.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
                mHeroBox.ChangeData(_CallResultDataList[index].mTemplateId, HeroGridType.Hero, 1);
                mItemObj = mHeroBox.gameObject;
            }
            _BoxList.Add(mItemObj.GetComponent<BoxBase>());
        }
    }

    /// 清除掉已创建的礼包格子
    public void ClearBoxList()
    {
        // Destroys every box's GameObject and then empties the list, so each rebuild starts from
        // an empty grid.
        for (int i = 0; i < _BoxList.Count; i++)
        { GameObject.DestroyObject(_BoxList[i].gameObject); }
        _BoxList.Clear();
    }

    private void OnBtnSummonClickHandler(GameObject go)
    {
        // Hides the paging and repeat controls; they return when the next reveal reaches
        // TweenOver.
        _pageSwitch.gameObject.SetActive(false);
        Obj_Summon.SetActive(false);
        if (OnOnceAgainHandler != null)
        { OnOnceAgainHandler(); }
    }
}
