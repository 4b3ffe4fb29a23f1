/*
 * Shows one hero's card on the battle result screen. ChangeData stores the hero and the battle
 * context, refreshes the hero's data from the player's copy, and then InitUI fills in the level,
 * name, quality color and stars. A hero with no HP left gets a tombstone instead of a model and
 * bars, and so does any hero after a tie in SecretBase or SkyTower. Otherwise AddModel spawns the
 * avatar under Body, and ShowHeroBar picks either the experience bar or the HP and energy bars,
 * depending on the battle type. On a level-up the experience bar fills to full; the iTween
 * callback ResetExpBar then empties it, plays the level-up effect, and lets UpdateExpBar tween it
 * to the current experience.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroBodyContent : MonoBehaviour
{
    public UILabel Lab_Lv;
    public UILabel Lab_Name;
    public UILabel Lab_AddExp;
    public UILabel Lab_AddExp2;
    public UISprite Spr_Quality;
    public UISprite Spr_ExpBar;
    public UISprite Spr_EnergyBar;
    public UISprite Spr_HpBar;
    public UISprite Spr_Tombstone;
    public GameObject Effect_UI_Levelup_Hero;

    public GameObject TopPanel;
    public GameObject Body;
    public GameObject ExpBar;
    public GameObject EnergyBar;
    public GameObject HpBar;
    public List<UISprite> starList;

    private BattleType _BattleType;
    private BattleResultType _BattleResultType;

    private HeroData _HeroData;
    private HeroCore _heroCore;

    /// <summary>
    /// Model spawned by AddModel; OnDisable removes it and clears this reference.
    /// </summary>
    private AvatarBase _avatar;

    private int _index;

    private void OnEnable()
    {
        UIEventListener.Get(Body).onClick = OnTestEffectHandler;
        // The effect is hidden on both enable and disable, so it only appears after ResetExpBar
        // turns it on for a level-up.
        Effect_UI_Levelup_Hero.SetActive(false);
    }

    private void OnDisable()
    {
        Effect_UI_Levelup_Hero.SetActive(false);

        if (_avatar != null)
        {
            _avatar.Remove();
        }
        _avatar = null;
    }

    public void ChangeData(HeroData heroData, BattleType battleType, BattleResultType battleResultType, int index)
    {
        _HeroData = heroData;
        _heroCore = _HeroData.HeroCore;

        // Only heroes that already carry server data are refreshed. When the player's HeroInfo for
        // the same proto id is found, it is loaded into the core so the later UI code reads the
        // latest values.
        if (_heroCore.mHeroInfo != null)
        {
            game.module.equip.HeroInfo heroInfo = Singleton<PlayerCore>.Instance.FindHeroInfo(_heroCore.mProtoId);
            if (heroInfo != null)
            {
                _heroCore.InitNetData(heroInfo);
            }
        }

        _BattleType = battleType;
        _BattleResultType = battleResultType;
        _index = index;

        // InitUI reads every field set above, so it has to run last.
        InitUI();
    }

    private void InitUI()
    {
        //全灭显示
        bool isShowBody = true;
        // HP at or below zero hides the body, and so does a tie in SecretBase or SkyTower; a hero
        // with 120 HP after a SkyTower tie still shows a tombstone.
        if (_HeroData.Hp <= 0 ||
           (_BattleResultType == BattleResultType.Tie && (_BattleType == BattleType.SecretBase || _BattleType == BattleType.SkyTower)))
        {
            isShowBody = false;
        }
        else
        {
            isShowBody = true;
        }
        Body.SetActive(isShowBody);
        Spr_Tombstone.gameObject.SetActive(!isShowBody);

        // All bars start hidden; only ShowHeroBar turns a set back on, and it is skipped for
        // tombstoned heroes.
        ExpBar.SetActive(false);
        EnergyBar.SetActive(false);
        HpBar.SetActive(false);

        Lab_AddExp2.gameObject.SetActive(false);

        game.module.equip.HeroInfo heroInfo = Singleton<PlayerCore>.Instance.FindHeroInfo(_heroCore.mProtoId);
        // Prefers the level from the player's hero list and falls back to the core's mLevel when
        // the player has no such hero.
        Lab_Lv.text = heroInfo != null ? heroInfo.level + "" : _heroCore.mLevel + "";

        // Quality 10 shows no name text; other qualities get a colored label closed by NGUI's
        // "[-]" color tag.
        if (_heroCore.mQuality == 10)
        {
            Lab_Name.text = string.Empty;
        }
        else
        {
            Lab_Name.text = CFTools.HeroQualityColorStr(_heroCore.mQuality) + CFTools.GetQulityTypeAdd(_heroCore.mQuality) + "[-]";
        }

        Spr_Quality.color = CFTools.HeroQualityColor(_heroCore.mQuality);
        // Fills stars from the left: with mStar 3 and five sprites, indices 0 to 2 get "star mini"
        // and 3 and 4 get "emptyStar".
        for (int i = 0; i < starList.Count; i++)
        {
            starList[i].spriteName = (i < _heroCore.mStar) ? "star mini" : "emptyStar";
        }
        // Level, name, quality and stars are still shown for tombstoned heroes; only the model and
        // the bars are skipped.
        if (!isShowBody)
        {
            return;
        }

        AddModel();

        ShowHeroBar();
    }

    private void ShowHeroBar()
    {
        // val true means the experience bar and false means the HP and energy bars; battle types
        // not listed go to default and keep false.
        bool val = false;
        switch (_BattleType)
        {
            case BattleType.Normal:
            case BattleType.Arena:
            case BattleType.Laboratory:
                val = true;
                break;
            case BattleType.SecretBase:
                // SecretBase is the only case that also shows the secondary experience label,
                // whose text is set further down from ExpAddValue.
                Lab_AddExp2.gameObject.SetActive(true);
                val = false;
                break;
            case BattleType.SkyTower:
                val = false;
                break;
            default:
                break;
        }
        ExpBar.SetActive(val);
        EnergyBar.SetActive(!val);
        HpBar.SetActive(!val);

        if (val)
        {
            //当前主角经验是增加后的，所以，做个减法  
            if (_heroCore.mHeroInfo != null)
            {
                // Starts the bar at the old experience ratio so the following tween animates up
                // from the old value.
                Spr_ExpBar.transform.localScale = new Vector3(OldExpRatio, 1, 1);
            }
            //升级特殊处理
            if (_heroCore.mHeroInfo != null && _heroCore.mHeroInfo.level > _heroCore.mOldHeroInfo.level)
            {
                // When the level went up, the bar first grows to full over one second. iTween then
                // calls ResetExpBar by name on this GameObject, so that method's name must not
                // change.
                iTween.ScaleTo(Spr_ExpBar.gameObject, iTween.Hash("scale", Vector3.one, "time", 1.0f, "islocal", true, "oncomplete", "ResetExpBar", "oncompletetarget", gameObject));
            }
            else
            {
                UpdateExpBar();
            }
        }
        else
        {
            if (ExpAddValue > 0)
            {
                Lab_AddExp2.text = Locallanguage.Get("it_1005") + "+" + ExpAddValue;
            }
            else
            {
                Lab_AddExp2.text = string.Empty;
            }

            // HP ratio capped at 1; 450 HP of 600 max gives a scale of 0.75.
            float p = _HeroData.Hp / _heroCore.attribute[AttributeType.HpMax];
            iTween.ScaleTo(Spr_HpBar.gameObject, new Vector3(Mathf.Min(p, 1), 1, 1), 1.0f);

            // Energy ratio is current energy over the energy_limit setting, also capped at 1.
            float energyR = _heroCore.attribute[AttributeType.Energy] / Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.energy_limit);
            iTween.ScaleTo(Spr_EnergyBar.gameObject, new Vector3(Mathf.Min(energyR, 1), 1, 1), 1.0f);
        }
    }

    private float OldExpRatio
    {
        get
        {
            // Old-level experience over the old level's requirement, with the divisor at least 1
            // and the result capped at 1; 80 of 100 gives 0.8.
            float val = _heroCore.mOldHeroInfo.level_exp / Mathf.Max(OldMaxExp, 1);
            if (val > 1)
            {
                val = 1;
            }
            return val;
        }
    }

    private float OldMaxExp
    {
        get
        {
            // Requirement looked up by the old level; if that entry's hero_exp is 0, the entry for
            // the new level minus one is used instead.
            float val = CTable<int, ExpModel, ExpList>.Find(_heroCore.mOldHeroInfo.level).hero_exp;
            if (val == 0)
            {
                val = CTable<int, ExpModel, ExpList>.Find(_heroCore.mHeroInfo.level - 1).hero_exp;
            }
            return val;
        }
    }

    /// <summary>
    /// Experience gained, or 0 when the core has no server data. Across a level-up it is the rest
    /// of the old level plus progress in the new one: old 80 of 100 and new 30 gives 100 - 80 + 30
    /// = 50. Without a level-up it is the plain difference.
    /// </summary>
    public int ExpAddValue
    {
        get
        {
            int val = 0;
            if (_heroCore.mHeroInfo == null)
            {
                return val;
            }
            if (_heroCore.mHeroInfo.level > _heroCore.mOldHeroInfo.level)
            {
                val = (int)OldMaxExp - _heroCore.mOldHeroInfo.level_exp + _heroCore.mHeroInfo.level_exp;
            }
            else
            {
                val = _heroCore.mHeroInfo.level_exp - _heroCore.mOldHeroInfo.level_exp;
            }

            return val;
        }
    }

    /// <summary>
    /// Fills the add-experience labels with a given amount. At or above HeroCore.mMaxLv the main
    /// label shows the localized "bu_010" text instead of the number.
    /// </summary>
    public void ResetAddExp(int expAddValue)
    {
        if (_heroCore.mLevel >= HeroCore.mMaxLv)
        {
            Lab_AddExp.text = Locallanguage.Get("bu_010");
        }
        else
        {
            Lab_AddExp.text = "+" + expAddValue;
        }

        // The secondary label shows text only for heroes with server data and a positive amount;
        // otherwise it is blanked.
        if (_heroCore.mHeroInfo != null && expAddValue > 0)
        {
            Lab_AddExp2.text = Locallanguage.Get("it_1005") + "+" + expAddValue;
        }
        else
        {
            Lab_AddExp2.text = string.Empty;
        }
    }

    /// <summary>
    /// Reached as the iTween oncomplete callback once the level-up fill finishes.
    /// </summary>
    internal void ResetExpBar()
    {
        // A full bar is reset to empty so the next tween grows it from zero to the progress within
        // the new level.
        if (Spr_ExpBar.transform.localScale.x == 1f)
        {
            Spr_ExpBar.transform.localScale = new Vector3(0f, 1f, 1f);
        }
        //升级特效
        if (_heroCore.mHeroInfo != null && _heroCore.mHeroInfo.level > _heroCore.mOldHeroInfo.level)
        {
            Effect_UI_Levelup_Hero.SetActive(true);
        }
        // After a quarter second, UpdateExpBar tweens the bar to the current ratio.
        SingletonUnity<TimerAction>.Instance.DoAction(0.25f, UpdateExpBar);
    }

    void UpdateExpBar()
    {
        // Guards the delayed call in case the sprite has been destroyed in the meantime.
        if (Spr_ExpBar == null)
        {
            return;
        }

        game.module.equip.HeroInfo heroInfo = Singleton<PlayerCore>.Instance.FindHeroInfo(_heroCore.mProtoId);

        // Current experience comes from the player's hero list if present, else from the core's
        // mExp, divided by mExpMax and capped at 1; 40 of 200 gives 0.2.
        float p = (float)(heroInfo != null ? heroInfo.level_exp : _heroCore.mExp) / (float)_heroCore.mExpMax;
        iTween.ScaleTo(Spr_ExpBar.gameObject, new Vector3(Mathf.Min(p, 1), 1, 1), 1.0f);
    }

    private void AddModel()
    {
        // The model is created at this card's position and then reparented under Body.
        _avatar = Singleton<ModelManager>.Instance.Create<AvatarBase>(_heroCore.heroModel.prefab, transform.position);
        if (_avatar != null)
        {
            // Plays the ON_WIN action and hides fxFollow. It then resets the local position under
            // Body, turns the model 180 degrees about Y, scales it by 90, and puts it on the UI
            // layer.
            _avatar.DoAction(ACTION_NAME.ON_WIN);
            _avatar.fxFollow.gameObject.SetActive(false);
            _avatar.tran.parent = Body.transform;
            _avatar.tran.localEulerAngles = new Vector3(0, 180, 0);
            _avatar.tran.localPosition = new Vector3(0, 0, 0);
            _avatar.tran.localScale = new Vector3(90, 90, 90);
            ChangeLayer.Set(_avatar.gameObject, LayerString.UI);
            FXTools.Scale(_avatar.gameObject);
        }
    }

    public void OnTestEffectHandler(GameObject go)
    {
    }
}
