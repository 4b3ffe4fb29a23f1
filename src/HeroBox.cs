/*
 * Displays a hero or monster portrait with its icon, quality frame, level, HP and energy bars, a
 * centred star row, a red dot and a dead marker. One ChangeData overload sets raw values directly.
 * The others resolve a HeroCore, either by id from PlayerCore or passed in, and then InitUI fills
 * every element from it. While enabled, the box registers two PressManager callbacks: one routes
 * presses and clicks to OnPressHandler and OnClickHandler, and the other forwards presses to
 * OnIntervalExecuteHandler. SetDepth stacks each sprite above the icon so that later elements draw
 * on top.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroBox : BoxBase
{
    public Callback<HeroBox> OnClickHandler;                        // 按钮点击回调
    public Callback<HeroBox,bool> OnPressHandler;                   // 按钮按下回调
    public Callback<HeroBox, bool> OnIntervalExecuteHandler;        // 按钮间隔执行回调
    public UISprite Spr_Quality;
    public UISprite Spr_Icon;
    public UISprite Spr_RedCircle;              //右上角红色提示圆点
    public GameObject Obj_Hp;
    public UISprite Spr_HpBg;
    public UISprite Spr_HpBar;
    public GameObject Obj_Energy;
    public UISprite Spr_EnergyBg;
    public UISprite Spr_EnergyBar;
    public UISprite Spr_LvBg;
    public UILabel Lab_Lv;
    public GameObject Obj_Star;
    public UISprite Spr_Dead;

    public GameObject Star;
    public int serialNumber;
    public List<UISprite> StarList;
    public int offsetY = -50;
    public object data;

    private HeroGridType _heroGridType;
    private HeroCore _heroCore;
    private int _npcNum;
    private int _hp, _hpMax;
    private int _anger, _angerMax;
    private int _heroId;
    private int _star;
    private bool _isActived = true;
    private UIButtonScale _UIButtonScale;
    private BoxCollider _BoxCollider;

    private void Awake()
    {
        // Starts with the stars and level shown and both bars hidden.
        SetShow(true, false, false);
        Spr_Dead.gameObject.SetActive(false);
        Spr_RedCircle.gameObject.SetActive(false);
        UIEventListener.Get(gameObject).onHover += OnItemHover;
    }

    void OnEnable()
    {
        // Both registrations on this object are removed together by the single Unregister call in
        // OnDisable.
        Singleton<PressManager>.Instance.Register(gameObject, OnBtnClickHandler, 0.4f, 0.3f, null, ExecuteType.All);
        Singleton<PressManager>.Instance.Register(gameObject, OnBtnPressedHandler, 0.4f, 0.3f, null, ExecuteType.Press);
    }

    void OnDisable()
    {
        Singleton<ItemTipsManager>.Instance.Clear();
        Singleton<PressManager>.Instance.Unregister(gameObject);
    }

    public float Height
    {
        get
        {
            return _BoxCollider.size.y;
        }
    }

    public float Width
    {
        get
        {
            return _BoxCollider.size.x;
        }
    }

    public int HeroId
    {
        get { return _heroId; }
    }

    public HeroGridType HeroGridType
    {
        get { return _heroGridType; }
    }

    public bool IsActived
    {
        get { return _isActived; }
    }

    public HeroCore HeroCore
    {
        get { return _heroCore; }
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh()
    {
        ChangeData(_heroCore,_heroGridType);
    }

    public float SetHpRatio
    {
        set
        {
            // Only the x scale changes, so the bar shrinks horizontally; values above 1 are
            // capped. For example, 0.4 gives 40% width.
            Spr_HpBar.transform.localScale = new Vector3(Mathf.Min(value, 1), 1f, 1f);
        }
    }

    public float SetAngerRatio
    {
        set
        {
            Spr_EnergyBar.transform.localScale = new Vector3(Mathf.Min(value, 1), 1f, 1f);
        }
    }

    public void SetStar(int star)
    {
        _star = star;
        InitStar();
    }

    public void SetQuality(int quality)
    {
        Spr_Quality.spriteName = "quality" + quality;
    }

    public void SetDeadIcon(bool show)
    {
        Spr_Dead.gameObject.SetActive(show);
    }

    public void SetColorGray(bool isGray)
    {
        Spr_Icon.color = CFTools.FilterColorGray(isGray);
        Spr_Quality.color = CFTools.FilterColorGray(isGray);
        // When not gray, the bars get fixed yellow and green colours instead of the neutral colour
        // that FilterColorGray(false) gives the other parts.
        Spr_HpBar.color = !isGray ? new Color(255/255f, 222/255f, 0) : CFTools.FilterColorGray(true);
        Spr_EnergyBar.color = !isGray ? new Color(127 / 255f, 235 / 255f, 0) : CFTools.FilterColorGray(true);
        Lab_Lv.color = CFTools.FilterColorGray(isGray);
        for (int i = 0; i < StarList.Count;i++ )
        {
            StarList[i].color = CFTools.FilterColorGray(isGray);
        }
    }


    public void SetActived(bool isActived,bool setGray = true)
    {
        // The flag is always stored; with setGray false, nothing visual changes.
        _isActived = isActived;
        if (setGray)
        {
            CFTools.SetGray(gameObject, isActived);
        }
    }

    public void SetRedCircle(bool isActive)
    {
        Spr_RedCircle.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// 设置选中灰度
    /// </summary>
    public void SetSelected(bool isSelected)
    {
        if (isSelected)
        {
            PictureGrayOrBright.Gray(gameObject);
        }
        else
        {
            PictureGrayOrBright.Normal(gameObject); 
        }
    }

    /// <summary>
    /// 是否可以缩放(防止同一界面里出现两次点击同事出现“小图两次缩放”问题)
    /// </summary>
    public void SetButtonScale(bool enabled)
    {
        if (_UIButtonScale == null)
        {
            // Fetched on first use and cached for later calls.
            _UIButtonScale = gameObject.GetComponent<UIButtonScale>();
        }
        _UIButtonScale.enabled = enabled;
    }

    public void SetBoxCollider(bool enabled)
    {
        if (_BoxCollider == null)
        {
            _BoxCollider = gameObject.GetComponent<BoxCollider>();
        }
        _BoxCollider.enabled = enabled;
    }

    /// <summary>
    /// 设置显示类型
    /// </summary>
    public void SetShow(bool star = true, bool hp = false, bool energy = false, bool level = true)
    {
        Obj_Star.gameObject.SetActive(star);
        Obj_Hp.gameObject.SetActive(hp);
        Obj_Energy.gameObject.SetActive(energy);
        Lab_Lv.gameObject.SetActive(level);
        Spr_LvBg.gameObject.SetActive(level);

        // Keeps the quality frame drawn over the icon.
        Spr_Quality.depth = Spr_Icon.depth + 1;
    }

    /// <summary>
    /// 设置Depth,设置文字用.
    /// </summary>
    /// <param name="depth">图标的Depth</param>
    public void SetDepth(int depth)
    {
        // Each element sits one step above the previous one. Example: with depth 10, the icon is
        // 10, the quality frame and HP background are 11, the HP bar is 12, the energy background
        // 13, the energy bar 14, the red dot 15, the level background 16, the label 17, the stars
        // 18 and up, and the dead marker 25.
        Spr_Quality.depth = depth + 1;
        Spr_Icon.depth = depth;
        Spr_HpBg.depth = Spr_Icon.depth + 1;
        Spr_HpBar.depth = Spr_HpBg.depth + 1;
        Spr_EnergyBg.depth = Spr_HpBar.depth + 1;
        Spr_EnergyBar.depth = Spr_EnergyBg.depth + 1;
        Spr_RedCircle.depth = Spr_EnergyBar.depth + 1;
        Spr_LvBg.depth = Spr_RedCircle.depth + 1;
        Lab_Lv.depth = Spr_LvBg.depth + 1;
        for (int i = 0; i < StarList.Count; i++)
        {
            StarList[i].depth = Lab_Lv.depth + i + 1;

        }
        Spr_Dead.depth = depth + 15;
    }

    /// <summary>
    /// 改变显示内容
    /// </summary>
    public void ChangeData(int id, string headIcon, int lv, int star,int quality)
    {
        // This overload leaves _heroCore and _heroGridType as they were, so a later Refresh
        // rebuilds from the previously set core.
        _heroId = id;
        _star = star;
        Spr_Icon.spriteName = headIcon;
        Lab_Lv.text = lv + "";
        Spr_Quality.spriteName = "quality" + quality;
        InitStar();
    }


    /// <summary>
    /// 改变显示内容
    /// </summary>
    public void ChangeData(int id, HeroGridType heroGridType = HeroGridType.Hero, int npcIndex = 1)
    {
        _heroGridType = heroGridType;
        _heroId = id;

        // Hero looks up the player's heroes, and Monster looks up by id and npcIndex. Any other
        // type tries a hero first and falls back to a monster, recording which one matched.
        if (_heroGridType == HeroGridType.Hero)
        {
            _heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(id);
        }
        else if (_heroGridType == HeroGridType.Monster)
        {
            _heroCore = Singleton<PlayerCore>.Instance.FindMonster(id, npcIndex);
        }
        else
        {
            _heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(id);
            _heroGridType = HeroGridType.Hero;
            if (_heroCore == null)
            {
                _heroCore = Singleton<PlayerCore>.Instance.FindMonster(id, npcIndex);
                _heroGridType = HeroGridType.Monster;
            }
        }

        if (_heroCore == null)
        {
            // On a miss the type becomes Auto and the visuals keep their old contents. _heroCore
            // stays null, so Refresh then returns early.
            Debug.Log("HeroBox-->Null,id:" + id);
            _heroGridType = HeroGridType.Auto;
            return;
        }

        InitUI();
    }

    public void ChangeData(HeroCore heroCore, HeroGridType heroGridType = HeroGridType.Hero)
    {
        _heroCore = heroCore;
        _heroGridType = heroGridType;
        if (_heroCore == null)
        {
            return;
        }
        // The id comes from the core's proto id, not from any id passed earlier.
        _heroId = heroCore.mProtoId;
        InitUI();
    }

    private void InitUI()
    {
        if (_heroGridType == HeroGridType.Auto)
        {
            // In Auto mode, a hero table row whose id is 0 for this proto id marks the core as a
            // monster; any other row marks it as a hero.
            HeroModel heroModel = CTable<int, HeroModel, HeroList>.Find(_heroCore.mProtoId);
            _heroGridType = heroModel.id == 0 ? HeroGridType.Monster : HeroGridType.Hero;
        }

        if (_heroGridType == HeroGridType.Hero)
        {
            Spr_Icon.spriteName = _heroCore.heroModel.icon;
        }
        else if (_heroGridType == HeroGridType.Monster)
        {
            // A monster's icon comes from the hero row named by its monsterModel.hero.
            HeroModel heroModel = CTable<int, HeroModel, HeroList>.Find(_heroCore.monsterModel.hero);
            Spr_Icon.spriteName = heroModel.icon;
        }

        Lab_Lv.text = _heroCore.mLevel.ToString();
        Spr_Quality.spriteName = "quality" + _heroCore.mQuality.ToString();
        //HpBar为电池滚动条   EnergyBar为能量滚动条
        float _HpPercent = _heroCore.attribute[AttributeType.Hp] / _heroCore.attribute[AttributeType.HpMax];
        // Energy is measured against the global energy_limit, and HP against the core's own HpMax.
        // Example: 300 HP of 1200 gives a quarter-width bar; both bars are capped at full width.
        float _EnergyPercent = _heroCore.attribute[AttributeType.Energy] / Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.energy_limit);
        Spr_HpBar.transform.localScale = new Vector3(Mathf.Min(_HpPercent, 1), 1f, 1f);
        Spr_EnergyBar.transform.localScale = new Vector3(Mathf.Min(_EnergyPercent, 1), 1f, 1f);

        _star = _heroCore.mStar;
        InitStar();
    }

    /// <summary>
    /// 星星初始化
    /// </summary>
    private void InitStar()
    {
        // _star / 2 is integer division. With 3 stars, centerCount is 1 and offset 0, so the stars
        // sit at -w/2, 0 and w/2. With 4 stars, centerCount is 2 and offset is w/4, giving -3w/4,
        // -w/4, w/4 and 3w/4, symmetric about 0. StarList must not be empty.
        float center = _star / 2 + 0.5f;
        float offset = _star % 2 == 0 ? StarList[0].width / 4 : 0;

        int centerCount = Mathf.FloorToInt(center);

        for (int i = 0; i < StarList.Count; i++)
        {
            // Uses the same depth rule as SetDepth, so stars stay above the level label after a
            // data change.
            StarList[i].depth = Lab_Lv.depth + i + 1;
            if (i < _star)
            {
                StarList[i].gameObject.SetActive(true);
            }
            else
            {
                StarList[i].gameObject.SetActive(false);
            }
            // Hidden stars are positioned too, using the same spacing.
            StarList[i].transform.localPosition = new Vector3((i - centerCount) * StarList[0].width / 2 + offset, 0, 0);
        }
    }

    private void OnBtnClickHandler(GameObject button, bool isPressed, MouseAction mouseAction)
    {
        // Press events go to OnPressHandler with the pressed state. A click fires only on release
        // with the Click action, and the guide manager is notified only when a click handler is
        // set.
        if (mouseAction == MouseAction.Press)
        {
            if (OnPressHandler != null)
            {
                OnPressHandler(this, isPressed);
            }
        }
        else
        {
            if (!isPressed && mouseAction == MouseAction.Click)
            {
                if (OnClickHandler != null)
                {
                    OnClickHandler(this);

                    Singleton<ModuleGuideManager>.Instance.JudgeClick(gameObject);
                }
            }
        }
    }

    private void OnBtnPressedHandler(GameObject button, bool isPressed, MouseAction mouseAction)
    {
        // This second registration forwards only Press events, to the interval callback.
        if (mouseAction == MouseAction.Press)
        {
            if (OnIntervalExecuteHandler != null)
            {
                OnIntervalExecuteHandler(this, isPressed);
            }
        }
    }

    private void OnItemHover(GameObject button, bool isHover)
    {
        if (isHover)
        {
            // Hovering shows a debug tip with the hero id; leaving the box removes that tip.
            Singleton<ItemTipsManager>.Instance.ShowByDebug("id:"+HeroId, transform, TipsPositionType.TopCenter);
        }
        else
        {
            Singleton<ItemTipsManager>.Instance.ClearByDebug(transform);
        }
    }
}
