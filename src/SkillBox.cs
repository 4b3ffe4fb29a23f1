/*
 * Shows one hero's skill. ChangeData looks up the skill model and the hero, reads the hero's level
 * in that skill, and shows the icon and level. Click and press events reach the callbacks through
 * UIEventListener handlers added in Awake. Refresh rereads the level and needs an earlier
 * ChangeData that found the hero. SetEnabled toggles a mask along with the flag.
 */
using UnityEngine;

public class SkillBox : MonoBehaviour
{
    public Callback<SkillBox> OnClickHandler;
    public Callback<SkillBox, bool> OnPressHandler;

    public UISprite Spr_bg;
    public UISprite Spr_icon;
    public UISprite Spr_quality;
    public UILabel Lab_num;
    public UISprite Spr_Mask;

    private UIButtonScale _UIButtonScale;
    private BoxCollider _BoxCollider;
    private SkillModel _skillModel;
    private HeroCore _heroCore;
    private int _level;

    public int depth = 10;
    private bool _isEnabled = true;

    #region   获取数据
    public bool IsEnabled
    {
        get { return _isEnabled; }
    }

    public int Level
    {
        get { return _level; }
    }
    #endregion

    void Awake()
    {
        // The mask starts hidden, matching _isEnabled being true.
        NGUITools.SetActive(Spr_Mask.gameObject, false);

        UIEventListener.Get(gameObject).onClick += new UIEventListener.VoidDelegate(OnItemClick);
        UIEventListener.Get(gameObject).onPress += new UIEventListener.BoolDelegate(OnItemPress);
        _UIButtonScale = gameObject.GetComponent<UIButtonScale>();
        _BoxCollider = gameObject.GetComponent<BoxCollider>();
        ResetDepth(depth);
    }

	void OnEnable () 
    {
	}

    void Start()
    {
    }

    // Update is called once per frame
    void Update () 
    {
	}

    void OnDisable()
    {
        Singleton<PressManager>.Instance.Unregister(gameObject, null);
    }
    /// <summary>
    /// 外界数据调用接口
    /// </summary>
    public void ChangeData(int skillId,int heroId)
    {
        _skillModel = CTable<int, SkillModel, SkillList>.Find(skillId);
        _heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(heroId);
        // If the hero is not found, the method logs and returns. _skillModel has already changed,
        // but the level and UI keep their old values.
        if (_heroCore == null) { Debug.Log("SkillItem-->Null,heroId:" + heroId); return; }
        _level = _heroCore.GetSkillLvById(_skillModel.id);
        InitUI();
    }

    /// <summary>
    /// 外界调用刷新接口
    /// </summary>
    public void Refresh()
    {
        // Uses the stored hero and skill, so both must have been set by ChangeData.
        _level = _heroCore.GetSkillLvById(_skillModel.id);
        Lab_num.text = _level + string.Empty;
    }

    /// <summary>
    /// Stacks the layers one apart: a base of 10 gives bg 10, icon 11, quality 12 and label 13. The
    /// mask's depth is not set here.
    /// </summary>
    public void ResetDepth(int depth)
    {
        Spr_bg.depth = depth;
        Spr_icon.depth = Spr_bg.depth + 1;
        Spr_quality.depth = Spr_icon.depth + 1;
        Lab_num.depth = Spr_quality.depth + 1;
    }

    #region
    //初始化UI
    public void InitUI()
    {
        Spr_icon.spriteName = _skillModel.icon;
        Lab_num.text = _level + string.Empty;
    }

    //设置为空状态
    public void SetNullShow()
    {
        Spr_icon.spriteName = string.Empty;
        Lab_num.text = string.Empty;
    }

    //设置可使用
    public void SetEnabled(bool isEnabled =true)
    {
        _isEnabled = isEnabled;
        NGUITools.SetActive(Spr_Mask.gameObject, !_isEnabled);
    }

    // 设置按钮是否可放大
    public void SetButtonScale(bool enabled)
    {
        _UIButtonScale.enabled = enabled;
    }

    public void SetBoxCollider(bool enabled)
    {
        _BoxCollider.enabled = enabled;
    }
    #endregion

    void OnItemClick(GameObject item)
    {
        if (OnClickHandler != null) { OnClickHandler(this); }
    }

    void OnItemPress(GameObject item, bool state)
    {
        if (OnPressHandler != null) { OnPressHandler(this, state); }
    }
}
