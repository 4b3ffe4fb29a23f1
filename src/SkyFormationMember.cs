/*
 * Displays one slot of the player's formation in the same way as the enemy slot, and adds a
 * selection bar with HP and energy bars. It also forwards clicks on the hero box. ChangeData must
 * run before any click, since it wires the box's click handler. The bars are only filled when a
 * hero is present.
 */
using UnityEngine;

public class SkyFormationMember : MonoBehaviour
{

    public Callback<HeroCore,bool> OnFormationDownHandler;

    /// <summary>
    /// 空白背景
    /// </summary>
    public Transform Obj_NullBg;

    /// <summary>
    /// 选中后Bar
    /// </summary>
    public Transform Obj_Bar;
    /// <summary>
    /// 选中后血条
    /// </summary>
    public UISprite hpBar;

    /// <summary>
    /// 选中后能量条
    /// </summary>
    public UISprite energyBar;

    private HeroCore _HeroCore;

    private HeroBox _HeroBox;

    private int _fighting;

    void OnEnable()
    {
    }

    void Start()
    {

    }

    void OnDisable()
    {
    }
    public void ChangeData(HeroCore heroCore=null)
    {
        _HeroCore = heroCore;

        if (_HeroBox == null)
        {
            _HeroBox = Singleton<HudManager>.Instance.CreateHeroBox(transform, Vector3.zero,false);
        }
        // Reassigned on every call, so the box holds this one handler instead of piling up extra
        // ones.
        _HeroBox.OnClickHandler = OnHeroBoxClickHandler;
        if (_HeroCore == null)
        {
            Obj_NullBg.gameObject.SetActive(true);
            _HeroBox.gameObject.SetActive(false);
            Obj_Bar.gameObject.SetActive(false);
            return;
        }
        Obj_Bar.gameObject.SetActive(true);
        _HeroBox.gameObject.SetActive(true);
        Obj_NullBg.gameObject.SetActive(false);
        InitUI();
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    private void InitUI()
    {
        _HeroBox.ChangeData(_HeroCore, HeroGridType.Hero);
        // Bars are sized through their x scale, clamped at 1. For example, Hp 300 of HpMax 400
        // gives 0.75. Energy is measured against the global energy_limit value, not a per-hero
        // maximum.
        float _hpProgress = _HeroCore.attribute[AttributeType.Hp] /
            _HeroCore.attribute[AttributeType.HpMax];

        float _energyProgress = _HeroCore.attribute[AttributeType.Energy] /
            Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.energy_limit);
        hpBar.transform.localScale = new Vector3(Mathf.Min(_hpProgress, 1), 1, 1);
        energyBar.transform.localScale = new Vector3(Mathf.Min(_energyProgress, 1), 1, 1);
    }

    private void OnHeroBoxClickHandler(HeroBox heroBox)
    {
        if (OnFormationDownHandler != null)
        {
            // Passes the slot's current hero together with false to the listener.
            OnFormationDownHandler(_HeroCore,false);
        }
    }
    public float Fighting
    {
        get
        {
            if (_HeroCore == null)
            {
                _fighting = 0;
            }
            else
            {
                _fighting = _HeroCore.mFighting;
            }
            return _fighting;
        }
    }
}
