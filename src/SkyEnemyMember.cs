/*
 * Displays one enemy slot. ChangeData stores the hero, creates a HeroBox under this transform on
 * first use and reuses it afterwards, then shows either that box filled with the hero or the empty
 * background when the hero is null. Fighting reads the stored hero's mFighting, or 0 for an empty
 * slot.
 */
using UnityEngine;

public class SkyEnemyMember : MonoBehaviour
{
    /// <summary>
    /// 空白背景
    /// </summary>
    public Transform Obj_NullBg;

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
            // Created once per member; later calls only refresh the existing box.
            _HeroBox = Singleton<HudManager>.Instance.CreateHeroBox(transform, Vector3.zero,true);
        }
        _HeroBox.SetShow(true,false, false, true);
        if (_HeroCore == null)
        {
            Obj_NullBg.gameObject.SetActive(true);
            _HeroBox.gameObject.SetActive(false);
            return;
        }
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
