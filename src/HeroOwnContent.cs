/*
 * Shows one owned hero as a card with a hero box, six equipment slots, a quality-coloured name, an
 * attribute icon and an experience bar, and lets a held press feed experience items to that hero.
 * ChangeData stores the hero, finds its core and runs InitUI, which builds or reuses the hero box,
 * recreates the six slot items, fills them from the core's equipment list and sets the bottom row.
 * While enabled, the card listens for bag and hero-property messages to refresh the slots and
 * animate the bar. PressedUseItem counts items locally and previews level and experience on the
 * core while the press lasts, then reports the total to ItemsCore. The property message that
 * follows shows the usage label, which a timer keyed by the object name fades out.
 */
using game.module.question;
using game.module.equip;
using UnityEngine;
using System;
using System.Collections.Generic;

public class HeroOwnContent : HeroContentBase
{
    /// <summary>
    /// 自己HeroOwnContent点击回调.
    /// </summary>
    public Callback<HeroOwnContent> OnClickHandler;

    /// <summary>
    /// 间隔执行回调，判断是否按下.
    /// </summary>
    public Callback<HeroOwnContent, bool> OnIntervalExecuteHandler;

    /// <summary>
    /// Full-card mask registered with PressManager in OnEnable, so a held press reaches
    /// OnBtnPressHandler and a plain click reaches Mask_OnClickHandler; SetMaskShow turns both off
    /// together.
    /// </summary>
    public UISprite Spr_ClickMask;
    /// <summary>
    /// Template cloned six times by CreateEquipList under the equips transform.
    /// </summary>
    public HeroEquipItem modelHeroEquipItem;
    public Transform equips;
    public Transform effect;
    public UILabel nameLabel;
    public UILabel Lab_UsageCount;
    public UISprite typeIconSprite;
    public UISprite barSprite;
    public TweenAlpha tweenAlpha;

    public GameObject Effect_UI_Levelup_Script;//升级上升文字特效.
    public GameObject Effect_UI_EXPup;//EXP经验飘字特效.
    
    private HeroBox _heroBox;
    private HeroEquipItem _heroEquipItem;
    /// <summary>
    /// After CreateEquipList this holds six clones, and slot index j is paired with
    /// _heroCore.mEquip[j].
    /// </summary>
    private List<HeroEquipItem> _heroEquipItemList = new List<HeroEquipItem>();
    private HeroCore _heroCore;
    private HeroInfo _heroInfo;
    private ProtoItemInfo _protoItemInfo;
    private float _needExp;
    /// <summary>
    /// Count shown in Lab_UsageCount; it is copied from m_nCount whenever a batch is reported to
    /// ItemsCore.
    /// </summary>
    private int _usageCount;
    private bool _isTweenStart = false;
    /// <summary>
    /// Items consumed during the current press that have not yet been reported; it returns to 0
    /// after each report.
    /// </summary>
    private int m_nCount = 0;
    /// <summary>
    /// Last previewed bar ratio; it keeps its previous value when mExpMax is zero.
    /// </summary>
    private float m_fExpbar;
    bool m_islvup;
    public int UsageCount
    {
        get { return _usageCount; }
        set { _usageCount = value; }
    }

    /// <summary>
    /// Each time the card is shown, both effects and the usage label start hidden. The message
    /// subscriptions here are removed again in OnDisable.
    /// </summary>
    void OnEnable()
    {
        Effect_UI_EXPup.SetActive(false);
        Effect_UI_Levelup_Script.SetActive(false);
        _usageCount= 0;
        Lab_UsageCount.alpha = 0;
        Messenger.AddListener(MainChannel.Get("BagItemsChanged"), OnHeroEquipRefreshHandler);
        Messenger<PushHeroPropChange>.AddListener(MainChannel.Get("HeroPropertyChanged"), OnHeroPropertyChangeHandler);

        PressManager.Instance.Register(Spr_ClickMask.gameObject, OnBtnPressHandler,0.05f,0.2f,null, ExecuteType.PressOrClick);
        UIEventListener.Get(Spr_ClickMask.gameObject).onClick = Mask_OnClickHandler;
    }

    /// <summary>
    /// Besides undoing OnEnable, this destroys the slot clones, so the slots stay empty until
    /// ChangeData runs again. It also cancels any pending fade timer stored under this object's
    /// name.
    /// </summary>
    void OnDisable()
    {
        PressManager.Instance.Unregister(Spr_ClickMask.gameObject);
        
        Messenger.RemoveListener(MainChannel.Get("BagItemsChanged"), OnHeroEquipRefreshHandler);
        Messenger<PushHeroPropChange>.RemoveListener(MainChannel.Get("HeroPropertyChanged"), OnHeroPropertyChangeHandler);
        ClearHeroEquipItemList();

        TimerInterval.Instance.Clear(gameObject.name);
    }
    /// <summary>
    /// Refreshs the equip data list, this function will be called when hero equip is changed.
    /// </summary>
    void OnHeroEquipRefreshHandler()
    {
        // Refreshes only while the card is visible in the hierarchy.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        InitEquipDataList();
    }

    /// <summary>
    /// Sets the mask show or hide.
    /// </summary>
    /// <param name="isShow">If set to <c>true</c> is show.</param>
    public void SetMaskShow(bool isShow)
    {
        Spr_ClickMask.gameObject.SetActive(isShow);
    }

    public void ChangeData(HeroInfo heroInfo)
    {
        _heroInfo = heroInfo;
        // The hero must already have a core in PlayerCore, because the result is used without a
        // null check.
        _heroCore = PlayerCore.Instance.FindHeroCore(_heroInfo.template_id);
        // Statuses are refreshed here so that InitEquipDataList reads current values.
        _heroCore.UpdateEquipStatus();
        // The name includes the template id and is also the TimerInterval key, so each hero card
        // keeps its own fade timer.
        gameObject.name = "HeroOwnContent_" + _heroInfo.template_id;
        InitUI();
    }

    /// <summary>
    /// Order matters: InitEquipDataList sets the red circle on _heroBox and fills the list that
    /// CreateEquipList has just rebuilt.
    /// </summary>
    private void InitUI()
    {
        InitHertoItem();

        CreateEquipList();
        InitEquipDataList();
        InitBottom();
    }

    private void InitHertoItem()
    {
        // The hero box is created once and reused across later ChangeData calls; only its data
        // changes.
        if (_heroBox == null)
        {
            _heroBox = HudManager.Instance.CreateHeroBox(transform, new Vector3(-80, 30, 0));
            _heroBox.OnClickHandler = OnHeroItemClickHandler;
            _heroBox.OnIntervalExecuteHandler = OnHeroBoxIntervalExecuteHandler;
        }
        _heroBox.ChangeData(_heroCore.mTemplate_id, HeroGridType.Hero, 1);
        _heroBox.SetShow(true, false, false, true);
        // These specific template ids give the hero box fixed names through NameManager; other
        // heroes keep the default name.
        if (_heroCore.mTemplate_id == 3001)
        {
            NameManager.Instance.SetName(_heroBox.gameObject, "hero3001Content");
        }
        if (_heroCore.mTemplate_id == 1001)
        {
            NameManager.Instance.SetName(_heroBox.gameObject, "hero1001Content");
        }
        if (_heroCore.mTemplate_id == 1004)
        {
            NameManager.Instance.SetName(_heroBox.gameObject, "hero1004Content");
        }
        if (_heroCore.mTemplate_id == 2009)
        {
            NameManager.Instance.SetName(_heroBox.gameObject, "hero2009Content");
        }
        if (_heroCore.mTemplate_id == 2006)
        {
            NameManager.Instance.SetName(_heroBox.gameObject, "hero2006Content");
        }
    }

    /// <summary>
    ///  Inits the equip data list.
    ///  设置红色圈显示->红圈标志 
    ///     Equip or CanHeCheng 有可装备的。
    ///     品质未达到最大的且已以生成装备的数量为6的。
    /// </summary>
    private void InitEquipDataList()
    {
        // The red circle is cleared first. It turns on if any slot has status Equip or CanHeCheng,
        // or if all six slots are Equiped while quality is below the maximum.
        _heroBox.SetRedCircle(false);
        int num = 0;
        for (int j = 0; j < _heroEquipItemList.Count; j++)
        {
            _heroEquipItem = _heroEquipItemList[j];
            _heroEquipItem.OnOpenHeroMsgHandler = OnOpenHeroMsgHandler;

            // Slots past the end of mEquip get null and show as empty. With four equips, for
            // example, slots 4 and 5 are cleared and skipped.
            if (j > _heroCore.mEquip.Count - 1)
            {
                _heroEquipItem.ChangeData(null);
                continue;
            }
            else
            {
                _heroEquipItem.ChangeData(_heroCore.mEquip[j]);
            }
            if (_heroCore.mEquip[j].equipStatus == EquipStatus.Equip
                || _heroCore.mEquip[j].equipStatus == EquipStatus.CanHeCheng)
            {
                _heroBox.SetRedCircle(true);
            }
            else if (_heroCore.mEquip[j].equipStatus == EquipStatus.Equiped)
            {
                num += 1;
            }
        }

        //所有武器已生成且已装备。
        if (num >= _heroEquipItemList.Count && _heroCore.mQuality < HeroCore.mMaxQuality)
        {
            _heroBox.SetRedCircle(true);
        }
    }

    /// <summary>
    /// Creates the equip list.
    /// 生成装备列表
    /// </summary>
    private void CreateEquipList()
    {
        // Old clones are destroyed first so that repeated ChangeData calls do not pile up slot
        // objects.
        ClearHeroEquipItemList();
        for (int num = 0; num < 6; num++)
        {
            GameObject gameobj = Instantiate(modelHeroEquipItem.gameObject) as GameObject;
            gameobj.transform.parent = equips;
            // Two rows of three. For num = 4, the position is x = (4%3)*55 = 55 and y = -(4/3)*60
            // = -60.
            gameobj.transform.localPosition = new Vector3((num%3) * 55, (-(num / 3)) * 60, 0);
            gameobj.transform.localScale = Vector3.one;

            _heroEquipItem = gameobj.GetComponent<HeroEquipItem>();
            _heroEquipItemList.Add(_heroEquipItem);
        }
    }

    /// <summary>
    /// Clears the hero equip item list.
    /// 清除英雄武器列表
    /// </summary>
    private void ClearHeroEquipItemList()
    {
        // Destroy takes effect at the end of the frame, but the list is emptied at once.
        for (int j = 0; j < _heroEquipItemList.Count; j++)
        {
            Destroy(_heroEquipItemList[j].gameObject);
        }
        _heroEquipItemList.Clear();
    }

    private void InitBottom()
    {
        // Quality 10 gets no suffix; other qualities append GetQulityTypeAdd. The trailing "[-]"
        // closes the NGUI colour tag opened by HeroQualityColorStr.
        if (_heroCore.mQuality == 10)
        {
            nameLabel.text = CFTools.HeroQualityColorStr(_heroCore.mQuality) + Locallanguage.Get(_heroCore.heroModel.name_id) + " [-]";
        }
        else
        {
            nameLabel.text = CFTools.HeroQualityColorStr(_heroCore.mQuality) + Locallanguage.Get(_heroCore.heroModel.name_id) + " " + CFTools.GetQulityTypeAdd(_heroCore.mQuality) + "[-]";
        }

        // Any other type value leaves the sprite name as it was.
        switch ((HeroAttrType)_heroCore.heroModel.type)
        {
            case HeroAttrType.power:
                typeIconSprite.spriteName = "li";
                break;
            case HeroAttrType.intelligence:
                typeIconSprite.spriteName = "zhi";
                break;
            case HeroAttrType.agile:
                typeIconSprite.spriteName = "min";
                break;
            default:
                break;
        }

        // The first display sets the bar directly, with no tween.
        UpdateExpBar(false);
    }

    void OnHeroPropertyChangeHandler(PushHeroPropChange msg)
    {
        // Every card receives every hero's change message and ignores those for other template
        // ids.
        if (msg.template_id != _heroCore.mTemplate_id)
        {
            return;
        }
        _heroBox.Refresh();
        if (msg.prop_type == HeroPropertyType.EXP)
        {
            // On a level-up the bar first grows to full over 0.25 s. iTween then sends ResetExpBar
            // by name to this GameObject, so that method must stay on a component of this object.
            if (_heroCore.mHeroInfo.level > _heroCore.mOldHeroInfo.level)
            {
                ShowLevelUpEffect();
                iTween.ScaleTo(barSprite.gameObject, iTween.Hash(
                        "scale", Vector3.one,
                        "time",0.25f,
                        "islocal" , true,
                        "oncomplete","ResetExpBar",
                        "oncompletetarget",this.gameObject));
            }
            else
            {
                UpdateExpBar();
            }
            // Turning the effect off and on again restarts it even if it is still playing.
            Effect_UI_EXPup.SetActive(false);
            Effect_UI_EXPup.SetActive(true);
        }
        // Any property change for this hero shows the usage count, not only experience changes.
        OnUseItemHandler();
    }

    internal void ResetExpBar()
    {
        // A full bar snaps to empty, then after 0.1 s tweens to the new level's ratio.
        if (barSprite.transform.localScale.x == 1)
        {
            barSprite.transform.localScale = new Vector3(0, 1, 1);
        }
        SingletonUnity<TimerAction>.Instance.DoAction(0.1f, () => UpdateExpBar());
    }

    /// <summary>
    /// The ratio comes from _heroInfo: level_exp divided by the table's hero_exp for the current
    /// level. For example, 300 / 1200 gives 0.25. The tween clamps the ratio to 1, but the direct
    /// set does not.
    /// </summary>
    void UpdateExpBar(bool hasTween = true)
    {
        if (null != barSprite)
        {
            // Resetting a full bar to zero makes the tween grow from empty rather than shrink from
            // full.
            if (barSprite.transform.localScale.x == 1)
            {
                barSprite.transform.localScale = new Vector3(0,1,1);
            }
        }
        _needExp = CTable<int, ExpModel, ExpList>.Find(_heroInfo.level).hero_exp;
        if (_needExp == 0)
        {
            // A zero requirement becomes int.MaxValue, so the ratio is close to zero instead of a
            // division by zero.
            _needExp = int.MaxValue;
        }
        float nebilv = (float)_heroInfo.level_exp / (float)_needExp;
        if (hasTween)
        {
            iTween.ScaleTo(barSprite.gameObject,
                    new Vector3(Mathf.Min                  (nebilv, 1), 1, 1), 0.25f);
        }
        else
        {
            barSprite.transform.localScale = new Vector3(nebilv, 1, 1);
        }
    }

    /// <summary>
    /// Called when the HeroBox of this HeroOwnContent is clicked; opens the hero msg.
    /// </summary>
    /// <param name="heroItem">HeroBox of HeroOwnContent</param>
    private void OnHeroItemClickHandler(HeroBox heroItem)
    {
        OnOpenHeroMsgHandler();
    }

    /// <summary>
    /// Called when [open hero hander].
    /// </summary>
    private void OnOpenHeroMsgHandler()
    {
        // Hero box clicks, mask clicks and slot add-button clicks all end up here.
        if (OnClickHandler != null)
        {
            OnClickHandler(this);
        }
    }

    /// <summary>
    /// Masks the on click hander.
    /// </summary>
    /// <param name="target">Target.</param>
    private void Mask_OnClickHandler(GameObject target)
    {
        if(null == target)
        {
            return;
        }
        OnOpenHeroMsgHandler();
    }

    /// <summary>
    /// Raises the hero box interval execute handler event.
    /// </summary>
    /// <param name="heroBox">Hero box.</param>
    /// <param name="isPressed">If set to <c>true</c> is pressed.</param>
    private void OnHeroBoxIntervalExecuteHandler(HeroBox heroBox, bool isPressed)
    {
    }

    /// <summary>
    /// Raises the button press event.
    /// 间隔执行OnIntervalExecuteHandler回调.
    /// </summary>
    /// <param name="go">Go.</param>
    /// <param name="state">If set to <c>true</c> state.</param>
    private void OnBtnPressHandler(GameObject go, bool state, MouseAction mouseAction)
    {
        // Passes the press state on to the owner, which is expected to call PressedUseItem with
        // it.
        if (OnIntervalExecuteHandler != null)
        {
            OnIntervalExecuteHandler(this, state);
        }
    }

    private void ShowLevelUpEffect()
    {
        Effect_UI_Levelup_Script.SetActive(false);
        Effect_UI_Levelup_Script.SetActive(true);
    }

    //==================================跳转至道具使用start=============================================================
/// <summary>
    /// Gets the hero info.
    /// 获取HeroInfo
    /// </summary>
    /// <value>The hero info.</value>
    public HeroInfo HeroInfo
    {
        get { return _heroInfo; }
    }

    public HeroCore HeroCore
    {
        get { return _heroCore; }
    }

    public ProtoItemInfo GetProtoiteminfo
    {
        get { return _protoItemInfo; }
    }

    /// <summary>
    /// Expected to be called repeatedly with isPressed true while held, then once with false. Only
    /// the release, or the level-cap branch, reports m_nCount to ItemsCore; the ticks in between
    /// change only the local core for preview.
    /// </summary>
    public void PressedUseItem(ProtoItemInfo protoItemInfo, bool isPressed)
    {
        _protoItemInfo = protoItemInfo;

        // When the hero is at or above the player's level with full experience, any pending count
        // is sent at once and further presses only show a tip.
        if (_heroCore.mHeroInfo.level >= NetData.mPlayerData.mLevel  &&  _heroCore.mExp >= HeroCore.mExpMax)
        {
            if (m_nCount != 0)
            {
                ItemsCore.Instance.ItemUsedHandler(_protoItemInfo.template_id, m_nCount, _heroCore.mHeroInfo.template_id);
                _usageCount = m_nCount;
                m_nCount = 0;
            }
            if (isPressed)
            {
                SystemTipsManager.Instance.FloatTip(Locallanguage.Get("co_040"), new Vector2(), new Vector3(0, 0, 0), true, 1, true, 0, 100, string.Empty, DirType.Up);
            }
                return;
        }

        if (isPressed)
        {
            // Each tick consumes one item, and only while the counted total stays below the stock.
            if (m_nCount < _protoItemInfo.count && _protoItemInfo.count>0)
            {
                if (_heroCore.mLevel <= NetData.mPlayerData.mLevel && _heroCore.mExp < _heroCore.mExpMax)
                {
                    ItemsModel tempitemsmodle = CTable<int, ItemsModel, ItemsList>.Find(_protoItemInfo.template_id);
                                        
                    m_nCount++;
                    _heroCore.mExp += tempitemsmodle.value;
                    // Example: mExp 900 with mExpMax 1000 plus an item value of 300 gives 1200.
                    // That is one level up, with mExp 200 and mExpMax reloaded for the new level.
                    // Levelling stops at 60 or at the player's level, and at the player's level
                    // experience is clamped to the maximum.
                    while (_heroCore.mExp >= _heroCore.mExpMax && _heroCore.mLevel != 60 && _heroCore.mLevel < NetData.mPlayerData.mLevel)
                    {
                        m_islvup = true;
                        _heroCore.mLevel++;
                        _heroCore.mExp = _heroCore.mExp - _heroCore.mExpMax;

                        _heroCore.mExpMax = CTable<int, ExpModel, ExpList>.Find(_heroCore.mLevel).hero_exp;
                        if (_heroCore.mLevel >= NetData.mPlayerData.mLevel)
                        {
                            _heroCore.mLevel = NetData.mPlayerData.mLevel;
                            if (_heroCore.mExp >= _heroCore.mExpMax)
                            {
                                _heroCore.mExp = _heroCore.mExpMax;
                            }
                        }
                    }
                    
                    if (_heroCore.mExp >= _heroCore.mExpMax)
                    {
                        _heroCore.mExp = _heroCore.mExpMax;
                    }

                   // The level label and bar show the previewed values before the server confirms
                   // them.
                   _heroBox.Lab_Lv.text = _heroCore.mLevel.ToString();
                   Lab_UsageCount.alpha = 1;
                   Lab_UsageCount.text = "x" + m_nCount;
                    
                    if (_heroCore.mExpMax !=0)
                    {
                        m_fExpbar = (float)_heroCore.mExp / (float)_heroCore.mExpMax;
                    }
                    // The bar is clamped so it never draws past full.
                    if(m_fExpbar >= 1)
                    {
                        m_fExpbar = 1;
                    }

                    barSprite.transform.localScale = new Vector3(m_fExpbar, 1, 1);
                }
            }
            else
            {
                SystemTipsManager.Instance.FloatTip("道具数量不足", new Vector2(), new Vector3(0, 0, 0),true,1,true,0,100,string.Empty,DirType.Up);
            }
        }
        else
        {
            // A release with nothing counted does nothing.
            if(m_nCount == 0)
            {
                return;
            }
            if(m_nCount > _protoItemInfo.count)
            {
                return;
            }
            ItemsCore.Instance.ItemUsedHandler(_protoItemInfo.template_id, m_nCount, _heroCore.mHeroInfo.template_id);
            _usageCount = m_nCount;
            // Local stock drops by the reported count, so the next press is checked against what
            // remains.
            _protoItemInfo.count -= m_nCount;
            m_nCount = 0;
        }
    }

    /// <summary>
    /// Raises the use item handler event.
    /// </summary>
    void OnUseItemHandler()
    {
        // The label fades in from its current alpha. Any earlier timer is cleared before the hide
        // handler is scheduled again, so repeated uses restart the hide.
        Lab_UsageCount.text = "x" + _usageCount;
        _isTweenStart = true;

        SetTweenAlpha(Lab_UsageCount.alpha, 1);
        Debug.Log("OnUseItemHandler:" + gameObject.name);
        TimerInterval.Instance.Clear(gameObject.name);
        TimerInterval.Instance.Add(gameObject.name, TweenAlphaHideHandler, 0, 1, 1);
    }

    private void SetTweenAlpha(float from , float to)
    {
        // Tweens over 0.5 s; ResetToBeginning makes it start again from the given from value.
        tweenAlpha.from = from;
        tweenAlpha.to = to;
        tweenAlpha.duration = 0.5f;
        tweenAlpha.enabled = true;

        tweenAlpha.SetOnFinished(TweenAlphaCompleteHandler);
        tweenAlpha.ResetToBeginning();
    }

    private void TweenAlphaHideHandler()
    {
        if (gameObject == null)
        {
            return;
        }
        // The timer is cleared before fading out, so the hide runs once per use.
        TimerInterval.Instance.Clear(gameObject.name);
        SetTweenAlpha(1 , 0);
    }

    private void TweenAlphaCompleteHandler()
    {
        // Disabling the tween when it finishes stops it from driving the label's alpha.
        tweenAlpha.enabled = false;
    }
    //==================================跳转至道具使用===end==========================================================

}


/// <summary>
/// One equipment slot. It shows a small ItemBox for an equipped item, or an add sprite whose colour
/// reflects the status. The add button forwards clicks through OnOpenHeroMsgHandler, which
/// HeroOwnContent sets.
/// </summary>
public class HeroEquipItem : MonoBehaviour
{
    public Action OnOpenHeroMsgHandler;

    public UISprite bgSprite;
    public UISprite addEquip;

    private ItemBox _ItemBox;
    private EquipData _equipData;

    public EquipData EquipData
    {
        get { return _equipData; }
    }
    void Awake()
    {
    }

    void OnEnable()
    {
        // The click binding is set each time the slot is enabled.
        UIEventListener.Get(addEquip.gameObject).onClick = OnAddEquipHandler;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void OnDisable()
    {
    
    }

    public void ChangeData(EquipData equipData = null)
    {
        _equipData = equipData;
        CreateGrid();
    }

    private void  CreateGrid()
    {
        // With no data, both the add sprite and any existing ItemBox are hidden.
        if (_equipData == null)
        {
            NGUITools.SetActive(addEquip.gameObject, false);
            if (null != _ItemBox)
            {
                NGUITools.SetActive(_ItemBox.gameObject, false);
            }
            return;
        }
        // The ItemBox is created once on first use, at 0.4 scale, and reused afterwards.
        if (_ItemBox == null)
        {
            _ItemBox = HudManager.Instance.CreateItemBox(transform,default(Vector3));
            _ItemBox.transform.localScale = new Vector3(0.4f, 0.4f, 1);
        }
        _ItemBox.ChangeData(_equipData);
        _ItemBox.SetCanShowItemTip = false;
        // The ItemBox starts hidden; only the Equiped branch shows it.
        NGUITools.SetActive(_ItemBox.gameObject,false);
        if (_equipData.equipStatus == EquipStatus.Equiped)
        {
            _ItemBox.SetEnabled(true);
            NGUITools.SetActive(_ItemBox.gameObject, true);
            NGUITools.SetActive(addEquip.gameObject, false);

        }
        else if (_equipData.equipStatus == EquipStatus.Equip)
        {
            _ItemBox.SetEnabled(false);
            // Green marks the same two statuses that light the hero's red circle; the
            // level-limited statuses below use yellow.
            addEquip.spriteName = "add green";
            NGUITools.SetActive(addEquip.gameObject, true);

        }
        else if (_equipData.equipStatus == EquipStatus.CanHeCheng)
        {
            _ItemBox.SetEnabled(false);
            addEquip.spriteName = "add green";
            NGUITools.SetActive(addEquip.gameObject, true);
        }
        else if (_equipData.equipStatus == EquipStatus.CanHeChengButLevelLimit)
        {
            _ItemBox.SetEnabled(false);
            addEquip.spriteName = "add yellow";
            NGUITools.SetActive(addEquip.gameObject, true);
        }
        else if (_equipData.equipStatus == EquipStatus.LevelLimit)
        {
            _ItemBox.SetEnabled(false);
            addEquip.spriteName = "add yellow";
            NGUITools.SetActive(addEquip.gameObject, true);
        }
        else
        {
            // For any other status the add sprite is hidden and the ItemBox stays hidden.
            NGUITools.SetActive(addEquip.gameObject, false);
        }

    }

    private void OnAddEquipHandler(GameObject button)
    {
        if (OnOpenHeroMsgHandler != null)
        {
            OnOpenHeroMsgHandler();
        }
    }

}
