/*
 * Drives one card in the assist list: a main hero box and its assist hero box, a favor level bar
 * and a skill text, tinted blue when the pair is active and grey when not. ChangeData must be
 * called first. It looks up the assist hero and table rows, builds the two hero boxes once, then
 * sets colors and fills the texts. While enabled, the card listens for hero property changes,
 * refreshes the favor and skill text and replays effects. It forwards presses on its click mask
 * and clicks on either hero box to the owning panel through its two callbacks, and each accepted
 * item use sends one favor-up request.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.question;
using game.module.assist;
using game.module.equip;
using game.module;

public class AssistBox : MonoBehaviour
{
    /// <summary>
    /// Raised with this card, the clicked hero box, and true when that box is the main hero box
    /// rather than the assist one.
    /// </summary>
    public Callback<AssistBox, HeroBox, bool> OnClickHandler;
    /// <summary>
    /// Raised with this card and the press state from the click mask, and only while the card is
    /// activated.
    /// </summary>
    public Callback<AssistBox, bool> OnIntervalExecuteHandler;

    public UISprite Spr_ClickMask;

    public UISprite Spr_BgBorder;
    public UISprite Spr_Bg;

    public UILabel Lab_FavorLv;
    public UISprite Spr_BarBg;
    public UISprite Spr_Bar;
    public UILabel Lab_Progress;

    public GameObject Effect_UI_Levelup_Script;
    public GameObject Effect_UI_EXPup;

    public StretchLabContent stretchLabContent;

    /// <summary>
    /// Set by ChangeData; it gates the favor display, press forwarding and item use.
    /// </summary>
    bool _isActivated;

    bool _isOpen;

    bool _zoomBgHover;

    bool _triangleHover;

    /// <summary>
    /// True when the current liking row has zero exp, which InitFavorInfo treats as the top favor
    /// level; it blocks item use.
    /// </summary>
    bool _isLevelMax;

    BoxCollider _boxCollider;
    HeroCore _heroCore;
    HeroCore _assistHeroCore;
    HeroBox _heroBox;
    HeroBox _assistHeroBox;

    LikingModel _likingModel;
    SkillModel _skillModel;

    /** 援护物品 */
    ProtoItemInfo _protoItemInfo;

    void OnEnable()
    {
        // Both effects start hidden each time the card is enabled; OnHeroPropertyChangedHandler
        // turns them on when needed.
        Effect_UI_Levelup_Script.gameObject.SetActive(false);
        Effect_UI_EXPup.gameObject.SetActive(false);

        Messenger<int>.AddListener(MainChannel.Get("HeroPropertyChanged"), OnHeroPropertyChangedHandler);
        // Presses on the click mask reach OnBtnIntervalExecuteHandler through the press manager;
        // OnDisable unregisters it so the registration does not outlive the enabled card.
        Singleton<PressManager>.Instance.Register(Spr_ClickMask.gameObject, OnBtnIntervalExecuteHandler, 0.4f, 0.3f);
    }

    void OnDisable()
    {
        Singleton<PressManager>.Instance.Unregister(Spr_ClickMask.gameObject);

        Messenger<int>.RemoveListener(MainChannel.Get("HeroPropertyChanged"), OnHeroPropertyChangedHandler);
    }

    public HeroBox HeroBox
    {
        get
        {
            return _heroBox;
        }
    }

    public HeroBox AssistHeroBox
    {
        get
        {
            return _assistHeroBox;
        }
    }

    public void SetMaskShow(bool isShow)
    {
        Spr_ClickMask.gameObject.SetActive(isShow);
    }

    public void ChangeData(HeroCore heroCore, bool isActivated)
    {
        _heroCore = heroCore;
        _isActivated = isActivated;

        // The assist hero is the one whose id is the main hero's helpid; a null result is only
        // logged, and InitUI still passes it to the assist box.
        _assistHeroCore = Singleton<PlayerCore>.Instance.FindHeroCore(heroCore.heroModel.helpid);
        
        // Without server info the liking row keeps whatever an earlier call set, which is null on
        // the first call.
        if (_heroCore.mHeroInfo != null)
            _likingModel = CTable<int, LikingModel, LikingList>.Find(_heroCore.mHeroInfo.favor_level);

        _skillModel = CTable<int, SkillModel, SkillList>.Find(_heroCore.heroModel.helpskill);

        if (_assistHeroCore == null)
        {
            Debug.LogError("援护英雄id:" + heroCore.mProtoId);
        }

        // The boxes must exist before ChangeContentStatus and InitUI use them.
        CreateHero();

        ChangeContentStatus();

        InitUI();
    }

    void CreateHero()
    {
        // Each hero box is created once and reused when the card is rebound to another hero.
        if (_heroBox == null)
        {
            _heroBox = Singleton<HudManager>.Instance.CreateHeroBox(transform, new Vector3(-135f, 27.0f, 0f));
            _heroBox.OnClickHandler = OnOpenPanelHandler;
            _heroBox.SetShow();
        }
        if (_assistHeroBox == null)
        {
            _assistHeroBox = Singleton<HudManager>.Instance.CreateHeroBox(transform, new Vector3(155f, 6f, 0f), true);
            _assistHeroBox.SetShow();
            _assistHeroBox.OnClickHandler = OnOpenPanelHandler;
        }
    }

    void ChangeContentStatus()
    {
        // Active pairs get the blue palette on both boxes; otherwise each box is shown active only
        // if the player owns that hero (found by template id in the hero info list), and the grey
        // palette is used.
        if (_isActivated)
        {
            _heroBox.SetActived(true);
            _assistHeroBox.SetActived(true);

            Spr_BgBorder.color = new Color(77f / 255f, 107f / 255f, 182f / 255f);
            Spr_Bg.color = new Color(211f / 255f, 225f / 255f, 253f / 255f);
            Spr_BarBg.color = new Color(12f / 255f, 35f / 255f, 81f / 255f);

            stretchLabContent.Spr_Bg.color = new Color(234f / 255f, 241f / 255f, 1f);
            stretchLabContent.Spr_Triangle.color = new Color(12f / 255f, 35f / 255f, 81f / 255f);
        }
        else
        {
            HeroInfo heroInfo = NetData.mHeroInfoList.Find(delegate (HeroInfo A)
            {
                if (A.template_id == _heroCore.mProtoId)
                    return true;
                return false;
            });

            _heroBox.SetActived(heroInfo != null);

            HeroInfo assistHeroInfo = NetData.mHeroInfoList.Find(delegate (HeroInfo A)
            {
                if (A.template_id == _heroCore.heroModel.helpid)
                    return true;
                return false;
            });

            _assistHeroBox.SetActived(assistHeroInfo != null);

            Spr_BgBorder.color = new Color(100f / 255f, 100f / 255f, 100f / 255f);
            Spr_Bg.color = new Color(209f / 255f, 209f / 255f, 209f / 255f);
            Spr_BarBg.color = new Color(100f / 255f, 100f / 255f, 100f / 255f);

            stretchLabContent.Spr_Bg.color = new Color(229f / 255f, 229f / 255f, 229f / 255f);
            stretchLabContent.Spr_Triangle.color = new Color(100f / 255f, 100f / 255f, 100f / 255f);
        }
    }

    void InitUI()
    {
        _heroBox.ChangeData(_heroCore);
        _assistHeroBox.ChangeData(_assistHeroCore);

        InitFavorInfo();
        InitSkillDesc();
    }

    void InitFavorInfo()
    {
        // Inactive cards show level 0, no progress text and an empty bar.
        if (!_isActivated)
        {
            Lab_FavorLv.text = "0";
            Lab_Progress.text = string.Empty;
            Spr_Bar.transform.localScale = new Vector3(0f, 1f, 1f);
        }
        else
        {
            Lab_FavorLv.text = _heroCore.mHeroInfo.favor_level + string.Empty;

            // Bar fill is exp divided by the larger of the level requirement and the current exp,
            // so it never exceeds 1. For example, exp 30 against a requirement of 100 gives 0.3; a
            // requirement of 0 with exp 50 gives a full bar; when both are zero, max becomes
            // float.MaxValue and the bar is 0.
            float max = Mathf.Max(_likingModel.exp, _heroCore.mHeroInfo.favor_level_exp);
            max = max == 0 ? float.MaxValue : max;
            float value = _heroCore.mHeroInfo.favor_level_exp / (max == 0 ? _heroCore.mHeroInfo.favor_level_exp : max);
            Spr_Bar.transform.localScale = new Vector3(value, 1f, 1f);


            // A zero requirement marks the top level and shows a fixed localized text instead of
            // the exp/requirement ratio.
            if (_likingModel.exp == 0)
            {
                _isLevelMax = true;
                Lab_Progress.text = Locallanguage.Get("bu_010");
            }
            else
            {
                _isLevelMax = false;
                Lab_Progress.text = _heroCore.mHeroInfo.favor_level_exp + "/" + _likingModel.exp;
            }
        }
    }

    void InitSkillDesc()
    {
        // The describe field splits into keys: the first is plain localized text, and each later
        // one is a format key whose arguments come from its language row.
        List<string> des = CFTools.GetList(_skillModel.describe);
        string info = string.Empty;

        if (des.Count > 0)
            info += Locallanguage.Get(des[0]);
        else
            info = string.Empty;

        if (des.Count > 0)
            des.RemoveAt(0);

        // Without server info the skill values are computed at favor level 1.
        LikingModel likingModel = CTable<int, LikingModel, LikingList>.Find(_heroCore.mHeroInfo != null ? _heroCore.mHeroInfo.favor_level : 1);

        for (int i = 0; i < des.Count; i++)
        {
            LanguageModel languageModel = CTable<string, LanguageModel, LanguageList>.Find(des[i]);

            // Each func entry is "type|factor". The "time" type yields liking time times factor;
            // any other type is an attribute enum number giving hero attribute times liking effect
            // times factor, rounded up. For example, attribute 200, effect 0.5 and factor 0.1 give
            // 10.
            List<string> attrTypes = CFTools.GetList(languageModel.func);
            List<string> attrStr = new List<string>();

            float value = 0;

            for (int j = 0; j < attrTypes.Count; j++)
            {
                List<string> itemStr = CFTools.GetList(attrTypes[j], '|');

                if (itemStr[0] == "time")
                {
                    // Factors are parsed with the invariant culture, so a dot is the decimal
                    // separator under any locale.
                    value = likingModel.time *  float.Parse(itemStr[1], System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    AttributeType attrType = (AttributeType)int.Parse(itemStr[0]);
                    float attr = _heroCore.attribute[attrType];
                    value = attr * likingModel.effect * float.Parse(itemStr[1], System.Globalization.CultureInfo.InvariantCulture);
                    value = Mathf.CeilToInt(value);
                }

                attrStr.Add(value + string.Empty);
            }

            // Each later key adds a new line with its computed values filled in, in order.
            info += "\n" + Locallanguage.GetFormatByList(des[i], attrStr);
        }

        // The whole text is wrapped in an NGUI color tag that is closed with [-].
        stretchLabContent.ChangeData("[0c0551]" + info + "[-]", 40, 50);
    }

    void OnBtnIntervalExecuteHandler(GameObject go, bool state,MouseAction mouseAction)
    {
        if (OnIntervalExecuteHandler != null && _isActivated)
            OnIntervalExecuteHandler(this, state);
    }

    public void PressedUseItem(ProtoItemInfo protoItemInfo, bool isPressed)
    {
        // Only the pressed edge on an activated card uses an item; releases and inactive cards are
        // ignored.
        if (!isPressed || !_isActivated)
            return;

        _protoItemInfo = protoItemInfo;

        // At the top level the item is remembered but not sent; a tip is shown instead.
        if (_isLevelMax)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("st_help_01_6"));
            return;
        }

        SendUseItemMsg(_protoItemInfo);
    }

    public void SendUseItemMsg(ProtoItemInfo protoItemInfo)
    {
        // The bag is searched by the stored item's template id; a missing entry or a count of zero
        // or less shows a tip and sends nothing.
        ProtoItemInfo item = NetData.mPlayerData.list_Bags.Find(delegate (ProtoItemInfo A)
        {
            if (A.template_id == _protoItemInfo.template_id)
                return true;
            return false;
        });

        int count = item != null ? item.count : 0;
        if (count <= 0)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("601"));
            return;
        }

        // One item per request, aimed at the main hero's template id; the request goes out as a
        // messenger event keyed by the client net event name.
        C2SAssistUpFavor c2sAssistUpFavor = new C2SAssistUpFavor();
        c2sAssistUpFavor.hero_id = _heroCore.mHeroInfo.template_id;
        c2sAssistUpFavor.item_cnt = 1;
        c2sAssistUpFavor.item_id = protoItemInfo.template_id;

        Messenger<game.module.assist.C2SAssistUpFavor>.Invoke(ClientNetEvent.C2SAssistUpFavor.ToString(), c2sAssistUpFavor);
    }

    /// <summary>
    /// Runs for every hero property change; changes for other heroes are ignored.
    /// </summary>
    void OnHeroPropertyChangedHandler(int heroId)
    {
        if (heroId != _heroCore.mProtoId)
            return;

        // Turning the effect off and then on restarts it on each change.
        Effect_UI_EXPup.gameObject.SetActive(false);
        Effect_UI_EXPup.gameObject.SetActive(true);

        // The favor level may have changed, so the liking row is fetched again before the texts
        // are rebuilt.
        _likingModel = CTable<int, LikingModel, LikingList>.Find(_heroCore.mHeroInfo.favor_level);
        InitFavorInfo();
        InitSkillDesc();

        Effect_UI_Levelup_Script.gameObject.SetActive(false);
        // The level-up effect plays only when the favor level is higher than in the previous hero
        // info.
        if (_heroCore.mHeroInfo.favor_level > _heroCore.mOldHeroInfo.favor_level)
            Effect_UI_Levelup_Script.gameObject.SetActive(true);
    }

    /// <summary>
    /// Both hero boxes route here; the flag tells the panel which one was clicked.
    /// </summary>
    void OnOpenPanelHandler(HeroBox heroBox)
    {
        if (OnClickHandler != null)
            OnClickHandler(this, heroBox, heroBox == _heroBox);
    }
}
