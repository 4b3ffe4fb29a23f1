/*
 * Drives a hero detail panel. It shows the hero's 3D model, stars, name, level, experience, power,
 * fragment progress, six equipment slots and an assist-hero slot, and it turns button presses into
 * evolution, advance and equip requests sent through Messenger. ChangeData must run first: it
 * stores the hero's HeroInfo and HeroCore and builds the UI through InitUI. Most handlers then
 * read those two fields without null checks. OnEnable binds the buttons and subscribes to bag,
 * equip, property, evolution and advance events, and each event re-runs the matching refresh
 * steps. OnDisable removes the same subscriptions and destroys the model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MsgContent : MonoBehaviour
{
    /// <summary>
    /// Parent for the six EquipBox slots that CreateEquipItemList creates.
    /// </summary>
    public Transform equipsContent;

    /// <summary>
    /// The avatar model is parented under this transform, and CreateHeroModel skips building the
    /// model when it is null.
    /// </summary>
    public Transform bodyContent;

    public Transform heroShadow;

    /// <summary>
    /// Its local position is copied to Effect_UI_Hero_Star02 when an evolution plays.
    /// </summary>
    public Transform starsContent;

    public Transform progressSpri;

    /// <summary>
    /// ShowStar sets each sprite to "star mini" or "star di", and OnHeroEvolutionHandler searches
    /// these names for a "star di" entry.
    /// </summary>
    public List<UISprite> starList = new List<UISprite>();

    public UISprite typeIcon;

    public UILabel nameLabel;

    public UILabel lvTitleLabel;

    public UILabel lvLabel;

    public UILabel fightTitleLabel;

    public UILabel fightLabel;

    public UILabel expTitleLabel;

    public UILabel expLabel;

    public UILabel progressLabel;

    /// <summary>
    /// Its x scale is tweened to the owned/needed fragment ratio, capped at 1, by UpdateFragment.
    /// </summary>
    public UISprite barSprite;

    public UIButton plusBtn;

    public UIButton Btn_Evolution;

    public UIButton Btn_Advanced;

    public GameObject Effect_Evolution;

    public GameObject Effect_Advanced;

    public GameObject Obj_Assist;

    public GameObject Obj_Lock;

    public UILabel Lab_LockLv;

    public UISprite Spr_HeadLock;

    /// <summary>
    /// InitUI gives it the hero through ChangeData, and equip and property events make it call
    /// RefreshData.
    /// </summary>
    public Attributes attributeContent;

    public GameObject Effect_UI_Hero_Star01;

    public GameObject Effect_UI_Hero_Star02;

    public GameObject Effect_UI_Hero_Advanced01;

    public GameObject Effect_UI_Hero_Advanced02;

    public UIButton m_pAllEquip;

    public UIButton m_pAddExp;

    /// <summary>
    /// AddExp_OnClickHandler shows it, and OnBagItemsChangedHandler refreshes it with the current
    /// HeroCore.
    /// </summary>
    public AddHeroExpItem heroexpitem;

    private EquipAttributeContent _equipAttributeContent;

    /// <summary>
    /// Six slots, created once. Slot j is filled from _heroCore.mEquip[j] in UpdateEquipDataList.
    /// </summary>
    private List<EquipBox> _equipList = new List<EquipBox>();

    /// <summary>
    /// Indexed by the same slot index as _equipList, so a wear effect for slot j uses entry j.
    /// </summary>
    public List<GameObject> Effect_UI_Hero_Equip = new List<GameObject>();

    private HeroBox _assistHeroBox;

    private AvatarBase _avatar;

    /// <summary>
    /// Holds the slot currently being processed inside UpdateEquipDataList's loop.
    /// </summary>
    private EquipBox _EquipBox;

    /// <summary>
    /// Set by ChangeData. Handlers compare incoming template ids against this hero's template_id.
    /// </summary>
    private game.module.equip.HeroInfo _heroInfo;

    /// <summary>
    /// Set by ChangeData. OnEnable is the only shown place that checks it for null before use.
    /// </summary>
    private HeroCore _heroCore;

    private float _needExp;

    private game.module.question.ProtoItemInfo _itemInfo;

    /// <summary>
    /// Item id of this hero's fragments, taken from heroModel.soul in ChangeData.
    /// </summary>
    private int _soulId;

    /// <summary>
    /// Owned and needed fragment counts are cached by UpdateFragment. CheckEvolutionBtnEffect reads
    /// the cache, so it reflects the last UpdateFragment call.
    /// </summary>
    private int _ownSoulNum;

    private int _needSoulNum;

    private int _nNumber = 0;

    private bool _isOpen = false;

    /// <summary>
    /// Given the new avatar transform each time CreateHeroModel builds a model.
    /// </summary>
    public UIMoveHero uiMoveHero;

    /// <summary>
    /// Read from config in InitAssist. The assist slot stays locked while this value is above the
    /// player's level.
    /// </summary>
    private int _lockLv;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    /// <summary>
    /// Hides all one-shot effects so none carry over from an earlier showing. Each onClick, onHover
    /// and onPress field is assigned rather than added to, so enabling the panel again replaces the
    /// handlers instead of stacking them.
    /// </summary>
    private void OnEnable()
    {
        this.Effect_UI_Hero_Star01.SetActive(false);
        this.Effect_UI_Hero_Star02.SetActive(false);
        for (int i = 0; i < this.Effect_UI_Hero_Equip.Count; i++)
        {
            this.Effect_UI_Hero_Equip[i].SetActive(false);
        }
        this.Effect_UI_Hero_Advanced01.SetActive(false);
        this.Effect_UI_Hero_Advanced02.SetActive(false);
        this.lvTitleLabel.text = Locallanguage.Get("sy_tower_09");
        this.fightTitleLabel.text = Locallanguage.Get("sy_jjc_39");
        this.expTitleLabel.text = Locallanguage.Get("sy_hero_01");
        // Each value label moves to the right edge of its title, keeping its own y and z.
        this.lvLabel.transform.localPosition = this.GetPosition(this.lvLabel, this.lvTitleLabel);
        this.fightLabel.transform.localPosition = this.GetPosition(this.fightLabel, this.fightTitleLabel);
        this.expLabel.transform.localPosition = this.GetPosition(this.expLabel, this.expTitleLabel);
        UIEventListener.Get(this.plusBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnPlusClickHandler);
        UIEventListener.Get(this.plusBtn.gameObject).onHover = new UIEventListener.BoolDelegate(this.OnPlusHoverHandler);
        UIEventListener.Get(this.Btn_Evolution.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnEvolutionClickHandler);
        UIEventListener.Get(this.Btn_Advanced.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnAdvancedClickHandler);
        UIEventListener.Get(this.Obj_Lock).onPress = new UIEventListener.BoolDelegate(this.OnAssistLockPressedHandler);
        UIEventListener.Get(this.m_pAllEquip.gameObject).onClick = new UIEventListener.VoidDelegate(this.AllEquip_OnClickHandler);
        UIEventListener.Get(this.m_pAddExp.gameObject).onClick = new UIEventListener.VoidDelegate(this.AddExp_OnClickHandler);
        // These five subscriptions are removed in OnDisable. The removals pass new delegates bound
        // to the same methods, which compare equal to the ones added here.
        Messenger.AddListener(MainChannel.Get("BagItemsChanged"), new Callback(this.OnBagItemsChangedHandler));
        Messenger.AddListener(HeroChannel.Get("HeroEvolution"), new Callback(this.OnHeroEvolutionHandler));
        Messenger<game.module.equip.S2CHeroAdvance>.AddListener(HeroChannel.Get("HeroAdvance"), new Callback<game.module.equip.S2CHeroAdvance>(this.OnHeroAdvanceHandler));
        Messenger<int>.AddListener(MainChannel.Get("HeroEquipsChanged"), new Callback<int>(this.OnHeroEquipsChangedHandler));
        Messenger<game.module.question.PushHeroPropChange>.AddListener(MainChannel.Get("HeroPropertyChanged"), new Callback<game.module.question.PushHeroPropChange>(this.OnHeroPropertyChangeHandler));
        Singleton<NameManager>.Instance.SetName(this.Btn_Advanced.gameObject, "advanced_btn");
        Singleton<NameManager>.Instance.SetName(this.m_pAllEquip.gameObject, "AllEquipItem");
        Singleton<NameManager>.Instance.SetName(this.Btn_Evolution.gameObject, "evolution_btn");
        // On the first enable before ChangeData, no hero is set, so the button checks that read
        // hero data are skipped. InitUI runs both checks later, through UpdateEquipDataList and
        // UpdateFragment.
        if (this._heroCore == null)
        {
            return;
        }
        this.CheckAdvancedBtnEffect();
        this.CheckEvolutionBtnEffect();
    }

    /// <summary>
    /// Destroys the model, so enabling again shows no model until CreateHeroModel runs, through
    /// ChangeData or the timed ResetAction.
    /// </summary>
    private void OnDisable()
    {
        Messenger.RemoveListener(MainChannel.Get("BagItemsChanged"), new Callback(this.OnBagItemsChangedHandler));
        Messenger.RemoveListener(HeroChannel.Get("HeroEvolution"), new Callback(this.OnHeroEvolutionHandler));
        Messenger<game.module.equip.S2CHeroAdvance>.RemoveListener(HeroChannel.Get("HeroAdvance"), new Callback<game.module.equip.S2CHeroAdvance>(this.OnHeroAdvanceHandler));
        Messenger<int>.RemoveListener(MainChannel.Get("HeroEquipsChanged"), new Callback<int>(this.OnHeroEquipsChangedHandler));
        Messenger<game.module.question.PushHeroPropChange>.RemoveListener(MainChannel.Get("HeroPropertyChanged"), new Callback<game.module.question.PushHeroPropChange>(this.OnHeroPropertyChangeHandler));
        this.ClearAvatar();
    }

    /// <summary>
    /// heroCore must be non-null because heroModel is read at once. The soul id is stored before
    /// InitUI because UpdateFragment, called inside InitUI, looks it up.
    /// </summary>
    public void ChangeData(game.module.equip.HeroInfo heroInfo, HeroCore heroCore)
    {
        this._heroInfo = heroInfo;
        this._heroCore = heroCore;
        this._soulId = this._heroCore.heroModel.soul;
        this.InitUI();
    }

    /// <summary>
    /// Returns the title's x plus its width, with the target's own y and z. For example, a title at
    /// x = -100 with width 80 puts the value label at x = -20.
    /// </summary>
    private Vector3 GetPosition(UILabel target, UILabel floorTarget)
    {
        return new Vector3(floorTarget.transform.localPosition.x + floorTarget.localSize.x, target.transform.localPosition.y, target.transform.localPosition.z);
    }

    /// <summary>
    /// Skipped while the panel is hidden in the hierarchy. Equip statuses are recomputed first
    /// because UpdateEquipDataList reads them. It passes false, so no wear effects play for bag
    /// changes.
    /// </summary>
    private void OnBagItemsChangedHandler()
    {
        if (!base.gameObject.activeInHierarchy)
        {
            return;
        }
        this._heroCore.UpdateEquipStatus();
        this.UpdateEquipDataList(false);
        this.ShowHeroInfo();
        this.UpdateFragment();
        this.heroexpitem.ChangeShowData(this._heroCore);
    }

    /// <summary>
    /// Reacts only to this hero's template id. Passing true lets slots that just became Equiped
    /// play their wear effect and post EquipStatusChanged.
    /// </summary>
    private void OnHeroEquipsChangedHandler(int heroId)
    {
        if (heroId != this._heroInfo.template_id || !base.gameObject.activeInHierarchy)
        {
            return;
        }
        this.UpdateEquipDataList(true);
        this.ShowStar();
        this.ShowHeroInfo();
        this.attributeContent.RefreshData();
        this.UpdateFighting();
    }

    /// <summary>
    /// Same filtering as the equip handler, but it passes false, so a property push never triggers
    /// wear effects. It also rechecks the evolution button.
    /// </summary>
    private void OnHeroPropertyChangeHandler(game.module.question.PushHeroPropChange msg)
    {
        if (msg.template_id != this._heroInfo.template_id || !base.gameObject.activeInHierarchy)
        {
            return;
        }
        this.UpdateEquipDataList(false);
        this.ShowStar();
        this.ShowHeroInfo();
        this.attributeContent.RefreshData();
        this.CheckEvolutionBtnEffect();
        this.UpdateFighting();
    }

    /// <summary>
    /// Continues only when the evolution grade rose compared with mOldHeroInfo, so an event with no
    /// grade increase changes nothing.
    /// </summary>
    private void OnHeroEvolutionHandler()
    {
        if (this._heroCore.mOldHeroInfo.evolution_grade >= this._heroCore.mHeroInfo.evolution_grade)
        {
            return;
        }
        this.UpdateFragment();
        this.UpdateFighting();
        // Turning the effect off and then on re-activates it, so it restarts even if it was
        // already showing.
        this.Effect_UI_Hero_Star02.SetActive(false);
        this.Effect_UI_Hero_Star02.SetActive(true);
        this.Effect_UI_Hero_Star02.transform.localPosition = this.starsContent.transform.localPosition;
        // When the star-up notice finishes its tween, OnTweenStarCompleteHandler names its close
        // button.
        StarUpContent starUpContent = FunctionNoticePanel.Instance.Show(this._heroInfo.template_id, FunctionNoticeType.StarUpContent, 1f, true, true) as StarUpContent;
        starUpContent.OnTweenCompleteHandler = new Callback<FunctionNoticeType>(this.OnTweenStarCompleteHandler);
        this.DoAvatarWinAction(ACTION_NAME.ON_WIN);
        this.Effect_UI_Hero_Star01.SetActive(false);
        // Star01 is turned on only if at least one star sprite currently has the "star di" name.
        // The loop stops at the first match.
        for (int i = 0; i < this.starList.Count; i++)
        {
            if (this.starList[i].spriteName == "star di")
            {
                this.Effect_UI_Hero_Star01.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Refreshes power, plays the win animation and restarts Advanced02. It then spawns a clone of
    /// Effect_UI_Hero_Advanced01 at each equip slot's position with an FXBase whose time is 2. The
    /// quality notice is not shown here: it is handed to TimerInterval under a fixed key, with the
    /// message wrapped in an ActionParamer.
    /// </summary>
    private void OnHeroAdvanceHandler(game.module.equip.S2CHeroAdvance msg)
    {
        this.UpdateFighting();
        this.DoAvatarWinAction(ACTION_NAME.ON_WIN);
        this.Effect_UI_Hero_Advanced02.SetActive(false);
        this.Effect_UI_Hero_Advanced02.SetActive(true);
        for (int i = 0; i < this._equipList.Count; i++)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate(this.Effect_UI_Hero_Advanced01) as GameObject;
            gameObject.transform.parent = this._equipList[i].transform.parent;
            gameObject.transform.localScale = new Vector3(300f, 300f, 300f);
            gameObject.transform.localPosition = this._equipList[i].transform.localPosition;
            FXBase fXBase = gameObject.AddComponent<FXBase>();
            fXBase.time = 2f;
            gameObject.SetActive(true);
        }
        // Wraps the server message so DealyShowTipPanel can unpack it from paramers[0].
        ActionParamer actionParamer = new ActionParamer(msg);
        Singleton<TimerInterval>.Instance.Add("OnHeroAdvanceHandler_DealyShowTipPanel", new Callback<ActionParamer>(this.DealyShowTipPanel), actionParamer, 0f, 0.5f, 1);
    }

    /// <summary>
    /// Unwraps the advance message and passes its back_item to the quality-up notice. It then hooks
    /// OnTweenCompleteHandler to run when that notice's tween ends.
    /// </summary>
    private void DealyShowTipPanel(ActionParamer actionParamer)
    {
        game.module.equip.S2CHeroAdvance msg = actionParamer.paramers[0] as game.module.equip.S2CHeroAdvance;
        QualityUpContent qualityUpContent = FunctionNoticePanel.Instance.Show(this._heroInfo.template_id, msg.back_item, FunctionNoticeType.QualityUpContent, 1f, true, true) as QualityUpContent;
        qualityUpContent.OnTweenCompleteHandler = new Callback<FunctionNoticeType>(this.OnTweenCompleteHandler);
    }

    /// <summary>
    /// Registers the quality-up notice's close button with NameManager once the notice has finished
    /// its tween.
    /// </summary>
    private void OnTweenCompleteHandler(FunctionNoticeType tooltipType)
    {
        QualityUpContent functionNotice = FunctionNoticePanel.Instance.GetFunctionNotice<QualityUpContent>(FunctionNoticeType.QualityUpContent);
        Singleton<NameManager>.Instance.SetName(functionNotice.Btn_Close.gameObject, "qUpclose_btn");
    }

    /// <summary>
    /// Registers the star-up notice's close button with NameManager under its own name.
    /// </summary>
    private void OnTweenStarCompleteHandler(FunctionNoticeType tooltipType)
    {
        StarUpContent functionNotice = FunctionNoticePanel.Instance.GetFunctionNotice<StarUpContent>(FunctionNoticeType.StarUpContent);
        Singleton<NameManager>.Instance.SetName(functionNotice.Btn_Close.gameObject, "Notice_Btn_Close");
    }

    /// <summary>
    /// Plays ON_WIN, the value both callers pass, on the current model. After 3 seconds,
    /// ResetAction rebuilds the model, which returns it to idle. Does nothing if no model exists.
    /// </summary>
    private void DoAvatarWinAction(ACTION_NAME action)
    {
        if (this._avatar == null)
        {
            return;
        }
        this._avatar.DoAction(ACTION_NAME.ON_WIN, null);
        SingletonUnity<TimerAction>.Instance.DoAction(3f, new ActionDelegate(this.ResetAction));
    }

    /// <summary>
    /// Rebuilding goes through ClearAvatar, so the old model is destroyed before the new one is
    /// created.
    /// </summary>
    private void ResetAction()
    {
        this.CreateHeroModel();
    }

    /// <summary>
    /// The order matters. Slots must exist before UpdateEquipDataList fills them, because it loops
    /// over _equipList. UpdateFragment sets the cached fragment counts that its
    /// CheckEvolutionBtnEffect call reads.
    /// </summary>
    private void InitUI()
    {
        this.attributeContent.ChangeData(this._heroInfo, this._heroCore);
        this.CreateEquipItemList();
        this.UpdateEquipDataList(false);
        this.CreateHeroModel();
        this.ShowStar();
        this.ShowHeroInfo();
        this.UpdateFragment();
        this.InitAssist();
    }

    /// <summary>
    /// Builds the slots once, so later ChangeData calls reuse them. i / 3 picks the column and i %
    /// 3 picks the row. For example, i = 4 gives x = 50 + 404 = 454 and y = -50 - 129 = -179, so
    /// slots 0–2 form the left column and 3–5 the right.
    /// </summary>
    private void CreateEquipItemList()
    {
        if (this._equipList.Count != 0)
        {
            return;
        }
        for (int i = 0; i < 6; i++)
        {
            EquipBox equipBox = Singleton<HudManager>.Instance.CreateEquipBox(this.equipsContent, new Vector3((float)(50 + i / 3 * 404), (float)(-50 - i % 3 * 129), -500f));
            equipBox.OnEquipHandler = new Callback<EquipBox>(this.OnEquipHandler);
            this._equipList.Add(equipBox);
        }
    }

    /// <summary>
    /// Assumes mEquip has an entry for every slot index. The advanced-button check runs last, after
    /// every box has received its new data.
    /// </summary>
    private void UpdateEquipDataList(bool isEquipWear = false)
    {
        // Clears every wear effect first, so only slots that change on this call light up.
        for (int i = 0; i < this.Effect_UI_Hero_Equip.Count; i++)
        {
            this.Effect_UI_Hero_Equip[i].SetActive(false);
        }
        for (int j = 0; j < this._equipList.Count; j++)
        {
            EquipData equipData = this._heroCore.mEquip[j];
            this._EquipBox = this._equipList[j];
            // Fires only when isEquipWear is true, the slot is now Equiped, and the box's
            // OldEquipStatus was something else.
            if (this._heroCore.mEquip[j].equipStatus == EquipStatus.Equiped && this._EquipBox.OldEquipStatus != EquipStatus.Equiped && isEquipWear)
            {
                this.Effect_UI_Hero_Equip[j].transform.localPosition = this._EquipBox.transform.localPosition;
                this.Effect_UI_Hero_Equip[j].SetActive(true);
                Messenger<EquipStatusMsg>.Invoke(CommonChannel.Get("EquipStatusChanged"), new EquipStatusMsg(this._heroCore.mProtoId, this._heroCore.mEquip[j].mID, this._heroCore.mEquip[j].equipStatus));
            }
            // The first SetShow flag is true only for an Equiped slot.
            this._EquipBox.SetShow((equipData.equipStatus != EquipStatus.Equiped) ? false : true, true, true);
            this._EquipBox.ChangeData(equipData);
            Singleton<NameManager>.Instance.SetName(this._EquipBox.gameObject, "_equipGridItem" + j);
        }
        this.CheckAdvancedBtnEffect();
    }

    /// <summary>
    /// Always clears the previous model first, so repeated calls leave one model. The new model is
    /// idle, has its follow-effect object hidden, is turned 160° about Y and is placed at (-12,
    /// -23, -100) with scale 140. It is moved to the UI layer and named after the model id so it
    /// can be found in the hierarchy.
    /// </summary>
    private void CreateHeroModel()
    {
        this.ClearAvatar();
        if (this.bodyContent != null && this.bodyContent.transform != null)
        {
            this._avatar = Singleton<ModelManager>.Instance.Create<AvatarBase>(this._heroCore.heroModel.prefab, Vector3.zero);
            this._avatar.DoAction(ACTION_NAME.ON_IDLE, null);
            this._avatar.fxFollow.gameObject.SetActive(false);
            this._avatar.tran.parent = this.bodyContent.transform;
            this._avatar.tran.localRotation = Quaternion.Euler(0f, 160f, 0f);
            this._avatar.tran.gameObject.name = this._heroCore.heroModel.id.ToString();
            ChangeLayer.Set(this._avatar.gameObject, LayerString.UI);
            this._avatar.tran.transform.localPosition = new Vector3(-12f, -23f, -100f);
            this._avatar.transform.localScale = new Vector3(140f, 140f, 140f);
            this.uiMoveHero.Init(this._avatar.tran);
            ChangeChildrenRenderQ changeChildrenRenderQ = this._avatar.gameObject.AddComponent<ChangeChildrenRenderQ>();
            FXTools.Scale(this._avatar.gameObject);
        }
    }

    private void ChangeAvatarAction(ACTION_NAME action)
    {
        if (this._avatar != null)
        {
            this._avatar.DoAction(action, null);
        }
    }

    /// <summary>
    /// Null-safe. Clearing the field makes DoAvatarWinAction skip until a new model exists.
    /// </summary>
    private void ClearAvatar()
    {
        if (this._avatar == null)
        {
            return;
        }
        UnityEngine.Object.DestroyObject(this._avatar.gameObject);
        this._avatar = null;
    }

    /// <summary>
    /// Index i is filled when i &lt; mStar. For example, mStar = 3 with five sprites gives indices
    /// 0–2 "star mini" and 3–4 "star di"; mStar = 0 leaves every sprite "star di".
    /// </summary>
    private void ShowStar()
    {
        for (int i = 0; i < this.starList.Count; i++)
        {
            if (i <= this._heroCore.mStar - 1)
            {
                this.starList[i].spriteName = "star mini";
            }
            else
            {
                this.starList[i].spriteName = "star di";
            }
        }
    }

    private void ShowHeroInfo()
    {
        // Quality 10 gets the colored name closed by " [-]" without bold or a quality suffix.
        // Every other quality gets a bold name with the suffix from GetQulityTypeAdd.
        if (this._heroCore.mQuality == 10)
        {
            this.nameLabel.text = CFTools.HeroQualityColorStr(this._heroCore.mQuality) + Locallanguage.Get(this._heroCore.heroModel.name_id) + " [-]";
        }
        else
        {
            LocalSetting.addBold(this.nameLabel, string.Concat(new string[]
            {
                CFTools.HeroQualityColorStr(this._heroCore.mQuality),
                Locallanguage.Get(this._heroCore.heroModel.name_id),
                " ",
                CFTools.GetQulityTypeAdd(this._heroCore.mQuality),
                "[-]"
            }));
        }
        // Appending string.Empty converts the integer level to text.
        this.lvLabel.text = this._heroInfo.level + string.Empty;
        // Shows level_exp/mExpMax, for example 40/120.
        this.expLabel.text = this._heroInfo.level_exp.ToString() + "/" + this._heroCore.mExpMax.ToString();
        this.UpdateFighting();
        HeroAttrType type = (HeroAttrType)this._heroCore.heroModel.type;
        // Types other than power, intelligence and agile leave the icon's previous sprite
        // unchanged.
        switch (type)
        {
            case HeroAttrType.power:
                this.typeIcon.spriteName = "li";
                break;
            case HeroAttrType.intelligence:
                this.typeIcon.spriteName = "zhi";
                break;
            case HeroAttrType.agile:
                this.typeIcon.spriteName = "min";
                break;
        }
    }

    private void UpdateFighting()
    {
        this.fightLabel.text = this._heroCore.mFighting.ToString();
    }

    /// <summary>
    /// A missing fragment item counts as 0 owned. The needed count comes from GameAssistManager for
    /// this hero's template id.
    /// </summary>
    private void UpdateFragment()
    {
        this._itemInfo = Singleton<ItemsCore>.Instance.FindProtoItemInfo(this._soulId);
        this._ownSoulNum = ((this._itemInfo == null) ? 0 : this._itemInfo.count);
        this._needSoulNum = GameAssistManager.GetEvolutionNeedFragmentNum(this._heroInfo.template_id);
        // At mStar 5 the label reads MAX and the bar is set to full at once, with no tween.
        if (this._heroCore.mStar == 5)
        {
            this.progressLabel.text = "MAX";
            this.barSprite.transform.localScale = Vector3.one;
        }
        else
        {
            // The owned count is colored by whether it covers the requirement. For example, owning
            // 12 of 20 gives "[ff3333]12[-][aae525]/20[-]".
            this.progressLabel.text = string.Concat(new object[]
            {
                (this._ownSoulNum >= this._needSoulNum) ? "[aae525]" : "[ff3333]",
                this._ownSoulNum,
                "[-][aae525]/",
                this._needSoulNum,
                "[-]"
            });
            // Float division, so a zero requirement does not throw. Owning 12 of 20 tweens the bar
            // to 0.6 over 0.25 s, and owning 30 of 20 is capped at 1.
            float num = (float)this._ownSoulNum / (float)this._needSoulNum;
            iTween.ScaleTo(this.barSprite.gameObject, new Vector3(Mathf.Min(num, 1f), 1f, 1f), 0.25f);
        }
        this.CheckEvolutionBtnEffect();
    }

    private void OnPlusClickHandler(GameObject button)
    {
        this.ShowFragmentSourceContent();
    }

    /// <summary>
    /// When a HeroMsg module status exists, this method stores itself as that status's callback
    /// before opening the fragment-source view for this hero's proto id.
    /// </summary>
    private void ShowFragmentSourceContent()
    {
        ModuleStatus moduleStatus = Singleton<BacktrackManager>.Instance.GetModuleStatus(PartType.HeroMsg);
        if (moduleStatus != null)
        {
            moduleStatus.OnCallbackHanlder = new Callback(this.ShowFragmentSourceContent);
        }
        FragmentSourceContent fragmentSourceContent = ItemFunctionPanel.Instance.Show(ItemFuncType.FragmentSourceContent, false, true, true) as FragmentSourceContent;
        fragmentSourceContent.ChangeData(this._heroCore.mProtoId);
    }

    /// <summary>
    /// While hovered, shows a debug tip containing the soul id, and clears it on exit.
    /// </summary>
    private void OnPlusHoverHandler(GameObject target, bool state)
    {
        if (state)
        {
            Singleton<ItemTipsManager>.Instance.ShowByDebug("碎片:" + this._soulId, target.transform, TipsPositionType.TopLeft, default(Vector2));
        }
        else
        {
            Singleton<ItemTipsManager>.Instance.ClearByDebug(target.transform);
        }
    }

    /// <summary>
    /// Checks are made in order: grade cap, then fragments, then gold. Only when all pass is a
    /// confirm alert shown. "Yes" sends C2SHeroEvolution with the template id, and any other button
    /// does nothing.
    /// </summary>
    private void OnEvolutionClickHandler(GameObject target)
    {
        if (this._heroInfo.evolution_grade >= HeroCore.mMaxStar)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("609"), default(Vector2), default(Vector3), true, 1f, true, 0, 100, string.Empty, DirType.Up);
            return;
        }
        // Config keys are derived from the grade. For example, grade 3 gives key (3 - 1) * 10 +
        // 1300 = 1320 for fragments, and 1520 for gold below. The owned count is read fresh here
        // instead of from the cached _ownSoulNum.
        int needSoulCount = Singleton<OtherCore>.Instance.GetInt((this._heroInfo.evolution_grade - 1) * 10 + 1300);
        game.module.question.ProtoItemInfo protoItemInfo = Singleton<ItemsCore>.Instance.FindProtoItemInfo(this._heroCore.heroModel.soul);
        if (protoItemInfo != null && protoItemInfo.count >= needSoulCount)
        {
            int needGold = Singleton<OtherCore>.Instance.GetInt((this._heroInfo.evolution_grade - 1) * 10 + 1500);
            if (NetData.mPlayerData.mGold >= needGold)
            {
                AlertPanel alertPanel = Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("co_080", new object[]
                {
                    needGold
                }), delegate(AlertBtnType alertBtnType)
                {
                    if (alertBtnType != AlertBtnType.Yes)
                    {
                        return;
                    }
                    Messenger<int>.Invoke(ClientNetEvent.C2SHeroEvolution.ToString(), this._heroInfo.template_id);
                }, string.Empty, string.Empty, default(Vector2), default(Vector3));
                alertPanel.OnAddToStageHanlder = new Callback<int>(this.OnAlertAddToStageHanlder);
                alertPanel.OnRemoveFromStageHanlder = new Callback<int>(this.OnAlertRemoveFromStageHanlder);
                return;
            }
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("405"), default(Vector2), default(Vector3), true, 1f, true, 0, 100, string.Empty, DirType.Up);
            return;
        }
        else
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_hero_06"), default(Vector2), default(Vector3), true, 1f, true, 0, 100, string.Empty, DirType.Up);
        }
    }

    /// <summary>
    /// Looks up the alert by instance id and, if it is found, calls GuideSetName with
    /// "messageOKBtn".
    /// </summary>
    private void OnAlertAddToStageHanlder(int instanceID)
    {
        AlertPanel instance = Singleton<SystemTipsManager>.Instance.GetInstance<AlertPanel>(instanceID);
        if (instance != null)
        {
            instance.GuideSetName("messageOKBtn", true);
        }
    }

    private void OnAlertRemoveFromStageHanlder(int instanceID)
    {
    }

    /// <summary>
    /// The cost list comes from a config string, and the current advance_grade is clamped to its
    /// last index. For example, four costs with grade 6 use index 3. Gold is checked before the
    /// confirm alert, whose answer goes to OnAdvancedHandler.
    /// </summary>
    private void OnAdvancedClickHandler(GameObject target)
    {
        string value = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.AdvancedGold);
        List<int> list = CFTools.AddIntList(value);
        int num = list[Mathf.Min(list.Count - 1, this._heroInfo.advance_grade)];
        if (NetData.mPlayerData.mGold < num)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("610"), default(Vector2), default(Vector3), true, 1f, true, 0, 100, string.Empty, DirType.Up);
            return;
        }
        AlertPanel alertPanel = Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("co_081", new object[]
        {
            num
        }), new Callback<AlertBtnType>(this.OnAdvancedHandler), string.Empty, string.Empty, default(Vector2), default(Vector3));
        alertPanel.OnAddToStageHanlder = new Callback<int>(this.OnAlertAddToStageHanlder);
        alertPanel.OnRemoveFromStageHanlder = new Callback<int>(this.OnAlertRemoveFromStageHanlder);
    }

    /// <summary>
    /// Counts how often _id appears in the list, and returns 0 for an empty list.
    /// </summary>
    private int CheckHasNumber(List<int> _itemid, int _id)
    {
        int num = 0;
        for (int i = 0; i < _itemid.Count; i++)
        {
            if (_itemid[i] == _id)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Collects every slot in the Equip status whose item is in the player's itemMap. A slot is
    /// kept only while uncommitted copies remain: with a count of 1, two slots needing the same
    /// template claim it once. All positions go in a single request. If none qualify, a floating
    /// tip is shown instead.
    /// </summary>
    private void AllEquip_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        game.module.equip.C2SPutUpEquip c2SPutUpEquip = new game.module.equip.C2SPutUpEquip();
        List<int> list = new List<int>();
        game.module.question.ProtoItemInfo protoItemInfo = null;
        for (int i = 0; i < this._heroCore.mEquip.Count; i++)
        {
            if (this._heroCore.mEquip[i].equipStatus == EquipStatus.Equip && NetData.mPlayerData.itemMap.ContainsKey(this._heroCore.mEquip[i].mID))
            {
                protoItemInfo = NetData.mPlayerData.itemMap[this._heroCore.mEquip[i].mID];
                if (protoItemInfo.count - this.CheckHasNumber(list, protoItemInfo.template_id) >= 1)
                {
                    c2SPutUpEquip.position.Add(this._heroCore.mEquip[i].mPosition);
                    list.Add(protoItemInfo.template_id);
                }
            }
        }
        if (c2SPutUpEquip.position.Count <= 0)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip("没有可以穿上的装备哦~", default(Vector2), default(Vector3), true, 1f, true, 0, 100, string.Empty, DirType.Up);
            return;
        }
        c2SPutUpEquip.hero_template_id = this._heroInfo.template_id;
        Messenger<game.module.equip.C2SPutUpEquip>.Invoke(ClientNetEvent.C2SPutUpEquip.ToString(), c2SPutUpEquip);
    }

    /// <summary>
    /// Ignores a null sender or a missing exp panel, then shows the panel for the current hero.
    /// </summary>
    private void AddExp_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        if (null == this.heroexpitem)
        {
            return;
        }
        this.heroexpitem.gameObject.SetActive(true);
        this.heroexpitem.ChangeData(this._heroCore);
    }

    /// <summary>
    /// On "Yes", the request is sent only when equip_info has exactly 6 entries and advance_grade
    /// is below the quality_ceiling config. Each failed condition shows its own tip.
    /// </summary>
    private void OnAdvancedHandler(AlertBtnType alertBtnType)
    {
        if (alertBtnType != AlertBtnType.Yes)
        {
            return;
        }
        if (this._heroInfo.equip_info.Count == 6)
        {
            int qualityCeiling = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.quality_ceiling);
            if (this._heroInfo.advance_grade < qualityCeiling)
            {
                Messenger<int>.Invoke(ClientNetEvent.C2SHeroAdvance.ToString(), this._heroInfo.template_id);
            }
            else
            {
                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_hero_07"), default(Vector2), default(Vector3), true, 1f, true, 0, 100, string.Empty, DirType.Up);
            }
        }
        else
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_hero_08"), default(Vector2), default(Vector3), true, 1f, true, 0, 100, string.Empty, DirType.Up);
        }
    }

    /// <summary>
    /// Clears HeChengTreeList and stores the tapped slot's data in HeroMsgCore before opening its
    /// detail view.
    /// </summary>
    private void OnEquipHandler(EquipBox equipGridItem)
    {
        Singleton<GameCore>.Instance.HeChengTreeList.Clear();
        Singleton<HeroMsgCore>.Instance.OldSelectedEquipData = equipGridItem.EquipData;
        this.ShowEquipAttributeContent();
    }

    /// <summary>
    /// Registers OnAutoOpenItemFunctionPanel on the HeroMsg module status, which leads back to this
    /// method. The view opens with HeroMsgCore's stored OldSelectedEquipData, so reopening shows
    /// the last selected slot. The result callback is set before ExecuteNextStep is called.
    /// </summary>
    private void ShowEquipAttributeContent()
    {
        ModuleStatus moduleStatus = Singleton<BacktrackManager>.Instance.GetModuleStatus(PartType.HeroMsg);
        if (moduleStatus != null)
        {
            moduleStatus.OnCallbackHanlder = new Callback(this.OnAutoOpenItemFunctionPanel);
        }
        this._equipAttributeContent = (ItemFunctionPanel.Instance.Show(Singleton<HeroMsgCore>.Instance.OldSelectedEquipData, this._heroCore.mProtoId, ItemFuncType.EquipAttributeContent, false, true) as EquipAttributeContent);
        this._equipAttributeContent.OnCallbackHandler = new Callback<EquipData, EquipAttributeStatus>(this.OnEquipAttributeContentHandler);
        this._equipAttributeContent.ExecuteNextStep();
    }

    /// <summary>
    /// Public entry that reopens the equip view through the same path as a slot tap.
    /// </summary>
    public void OnAutoOpenItemFunctionPanel()
    {
        this.ShowEquipAttributeContent();
    }

    private void heChengCloseHandler(ItemFuncBase itemFuncBase)
    {
        ItemFunctionPanel.Instance.Close();
    }

    /// <summary>
    /// Only the Equip result sends a one-position put-up request and closes the panel. Any other
    /// status is ignored here.
    /// </summary>
    private void OnEquipAttributeContentHandler(EquipData equipData, EquipAttributeStatus equipAttributeStatus)
    {
        if (equipAttributeStatus == EquipAttributeStatus.Equip)
        {
            game.module.equip.C2SPutUpEquip c2SPutUpEquip = new game.module.equip.C2SPutUpEquip();
            c2SPutUpEquip.hero_template_id = this._heroInfo.template_id;
            c2SPutUpEquip.position.Add(equipData.mPosition);
            Messenger<game.module.equip.C2SPutUpEquip>.Invoke(ClientNetEvent.C2SPutUpEquip.ToString(), c2SPutUpEquip);
            ItemFunctionPanel.Instance.Close();
        }
    }

    /// <summary>
    /// flag stays true only when every slot's data is Equiped, which also holds for an empty slot
    /// list. When that holds and advance_grade is below mMaxQuality, true is passed to
    /// SetButtonGray and Effect_Advanced is shown. Otherwise false is passed and the effect is
    /// hidden.
    /// </summary>
    private void CheckAdvancedBtnEffect()
    {
        bool flag = true;
        for (int i = 0; i < this._equipList.Count; i++)
        {
            if (this._equipList[i].EquipData.equipStatus != EquipStatus.Equiped)
            {
                flag = false;
                break;
            }
        }
        if (flag && this._heroInfo.advance_grade < HeroCore.mMaxQuality)
        {
            CFTools.SetButtonGray(this.Btn_Advanced, true, ClickStatus.Auto);
            this.Effect_Advanced.SetActive(true);
        }
        else
        {
            this.Effect_Advanced.SetActive(false);
            CFTools.SetButtonGray(this.Btn_Advanced, false, ClickStatus.Auto);
        }
    }

    /// <summary>
    /// Reads the counts cached by UpdateFragment. When owned covers needed and evolution_grade is
    /// below 5, true is passed to SetButtonGray and the effect is shown. Otherwise false is passed
    /// and the effect is hidden.
    /// </summary>
    private void CheckEvolutionBtnEffect()
    {
        if (this._ownSoulNum >= this._needSoulNum && this._heroInfo.evolution_grade < 5)
        {
            CFTools.SetButtonGray(this.Btn_Evolution, true, ClickStatus.Auto);
            this.Effect_Evolution.SetActive(true);
        }
        else
        {
            CFTools.SetButtonGray(this.Btn_Evolution, false, ClickStatus.Auto);
            this.Effect_Evolution.SetActive(false);
        }
    }

    /// <summary>
    /// The assist box is created once under Obj_Assist and then refreshed with this hero's helpid
    /// on every call.
    /// </summary>
    private void InitAssist()
    {
        this._lockLv = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.heroAssist_lock);
        this.Lab_LockLv.text = Locallanguage.GetFormat("sy_tower_04", new object[]
        {
            this._lockLv
        });
        if (this._assistHeroBox == null)
        {
            this._assistHeroBox = Singleton<HudManager>.Instance.CreateHeroBox(this.Obj_Assist.transform, default(Vector3), false);
            this._assistHeroBox.OnPressHandler = new Callback<HeroBox, bool>(this.onHelpHeroBoxPressHandler);
        }
        this._assistHeroBox.ChangeData(this._heroCore.heroModel.helpid, HeroGridType.Hero, 1);
        // Finds whether the player owns the assist hero by its template id. The result is null
        // when the hero is not owned.
        game.module.equip.HeroInfo helpHeroInfo = NetData.mHeroInfoList.Find((game.module.equip.HeroInfo A) => A.template_id == this._heroCore.heroModel.helpid);
        // A lock level above the player's level hides the box and shows both lock visuals.
        // Otherwise the lock object is hidden and the box shown.
        if (this._lockLv > NetData.mPlayerData.mLevel)
        {
            NGUITools.SetActive(this._assistHeroBox.gameObject, false);
            NGUITools.SetActive(this.Spr_HeadLock.gameObject, true);
            NGUITools.SetActive(this.Obj_Lock, true);
        }
        else
        {
            NGUITools.SetActive(this.Obj_Lock, false);
            NGUITools.SetActive(this._assistHeroBox.gameObject, true);
        }
        // The ownership branch sets Spr_HeadLock again, so its final state follows ownership. For
        // example, when locked but owned, the head lock ends hidden.
        if (helpHeroInfo == null)
        {
            this._assistHeroBox.SetColorGray(true);
            this._assistHeroBox.SetButtonScale(false);
            NGUITools.SetActive(this.Spr_HeadLock.gameObject, true);
            this._assistHeroBox.SetShow(false, false, false, false);
            this._assistHeroBox.Spr_Quality.gameObject.SetActive(false);
        }
        else
        {
            this._assistHeroBox.SetColorGray(false);
            this._assistHeroBox.SetButtonScale(true);
            NGUITools.SetActive(this.Spr_HeadLock.gameObject, false);
            this._assistHeroBox.SetShow(true, false, false, true);
            this._assistHeroBox.Spr_Quality.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// On press, shows a tip with the lock level 25 units above Obj_Lock. On release, clears all
    /// tips.
    /// </summary>
    private void OnAssistLockPressedHandler(GameObject go, bool isPressed)
    {
        if (isPressed)
        {
            Singleton<ItemTipsManager>.Instance.Show(Locallanguage.GetFormat("st_help_01_8", new object[]
            {
                this._lockLv
            }), this.Obj_Lock.transform, TipsPositionType.TopCenter, new Vector2(0f, 25f));
            return;
        }
        Singleton<ItemTipsManager>.Instance.Clear();
    }

    /// <summary>
    /// On press, shows an assist tip keyed by this hero's template id, anchored at the assist box
    /// and offset 100 to the right. On release, clears all tips.
    /// </summary>
    private void onHelpHeroBoxPressHandler(HeroBox heroBox, bool isPressed)
    {
        if (isPressed)
        {
            Singleton<ItemTipsManager>.Instance.Show(this._heroInfo.template_id, this._assistHeroBox.transform, ItemTipsType.AssistTips, TipsPositionType.TopLeft, new Vector2(100f, 0f));
            return;
        }
        Singleton<ItemTipsManager>.Instance.Clear();
    }
}
