/*
 * Drives one skill button in the PvP battle UI: its icon, cooldown mask and countdown,
 * ultimate-ready effect and click. Init supplies the cooldown length and index, where index 0 is
 * the normal attack. update is then fed the remaining cooldown, castBigCheck the sp value, and
 * diableMy/enableMy switch the button off and on. A click may send a state-switch or chase message
 * and records the skill as PvpManager's NextSkillIndex.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PvpUiSkill : MonoBehaviour
{
    public UISprite mask_spr;
    public UISprite skill_icon_spr;
    public UILabel cd_time_label;
    private int maxCdTime;
    private int skillIndex;//0为普攻
    public GameObject _daSkillFx;

    public void Init(string skillIconPath, bool isValid,int maxCdTime,int skillIndex)
    {
        skill_icon_spr.spriteName = skillIconPath;
        // An invalid skill starts fully masked (fill 1) and a valid one starts unmasked.
        if (isValid)
        {
            mask_spr.fillAmount = 0;
        }
        else
        {
            mask_spr.fillAmount = 1;
        }
        cd_time_label.text = string.Empty;
        this.maxCdTime = maxCdTime;
        this.skillIndex = skillIndex;
        if (skillIndex > 0)//0为普攻
        {
            // Only real skills get the atlas cut values; the normal attack icon is left as it is.
            SetCut(skill_icon_spr);
        }

        if (_daSkillFx != null)
        {
            _daSkillFx.SetActive(false);
        }
    }

    void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = On_click_handler;
    }

    /// <summary>
    /// cdTime is the remaining cooldown. For example, 5.7 shows "5" and 1.46 shows "1.5", and with
    /// maxCdTime 10 a cdTime of 3 fills 0.3 of the mask. Zero or less clears both the mask and the
    /// label.
    /// </summary>
    public void update(float cdTime)
    {
        if (cdTime > 0)
        {
            if (cdTime >= 2)
            {
                cd_time_label.text = string.Empty + Math.Truncate(cdTime);
            }
            else
            {
                cd_time_label.text = string.Empty + Math.Round(cdTime, 1);
            }
            mask_spr.fillAmount =  cdTime / maxCdTime;
        }
        else
        {
            mask_spr.fillAmount = 0;
            cd_time_label.text = string.Empty;
        }
    }

    /// <summary>
    /// Turns the sprite's pixel rect in the atlas into fractions of the atlas texture and writes
    /// them as floats on the atlas material. For example, a 64-px-wide sprite at x=128 in a 512-px
    /// texture gives _WidthRate 0.125 and _XOffset 0.25. _YOffset uses the sprite's far edge (y
    /// plus height).
    /// </summary>
    private void SetCut(UISprite spr_icon)
    {
        float width = (spr_icon.GetAtlasSprite().width * 1.0f) / spr_icon.atlas.spriteMaterial.mainTexture.width;
        float x = (spr_icon.GetAtlasSprite().x * 1.0f) / spr_icon.atlas.spriteMaterial.mainTexture.width;
        float height = (spr_icon.GetAtlasSprite().height * 1.0f) / spr_icon.atlas.spriteMaterial.mainTexture.height;
        float y = ((spr_icon.GetAtlasSprite().y + spr_icon.GetAtlasSprite().height) * 1.0f / spr_icon.atlas.spriteMaterial.mainTexture.height);
        spr_icon.atlas.spriteMaterial.SetFloat("_WidthRate", width);
        spr_icon.atlas.spriteMaterial.SetFloat("_HeightRate", height);
        spr_icon.atlas.spriteMaterial.SetFloat("_XOffset", x);
        spr_icon.atlas.spriteMaterial.SetFloat("_YOffset", y);
    }

    private void On_click_handler(GameObject obj)
    {
        GameObject my = SingletonUnity<PvpManager>.Instance.masterGo;
        if (null == my || my.GetComponent<PlayerStatusController>().voState is LiveStateDie)
        {
            Debug.Log("i am dead!");
            return;
        }

        PlayerStatusController myCtrl = my.GetComponent<PlayerStatusController>();
        // Indices past the end of the hero's pvp_skill_list count as skills not yet opened, so a
        // tip is shown instead.
        if (skillIndex >= myCtrl.pvp_skill_list.Count)
        {
            Debug.Log("skill not open!");
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("pvp_1"));
            return;
        }
        PvpHeroSkillBase skillInfo = myCtrl.pvp_skill_list[skillIndex];

        //释放技能所需的条件满足 包括 1。与目标距离 2。cd时间已到 3。锁定
        if (skillInfo.cdCondition() && skillInfo.castCondition())
        { 
            //判断是否在释放同样技能的过程中
            //如果现在正在释放的技能不是当前按键对应的技能，那么发送切换技能指令
            if (myCtrl.voState is PvpStateSkilling)
            {
                PvpStateSkilling temp = myCtrl.voState as PvpStateSkilling;
                int tempIndex = temp.SkillIndex;
                // While skilling, a state change is sent only when going from a normal attack to a
                // real skill, and it keeps the attack's current target. Otherwise only the next
                // index is recorded.
                if (tempIndex == 0 && skillIndex > 0)
                {
                    Singleton<PvpNet>.Instance.sendSwitchState(my.transform.position.x,
                        my.transform.position.z, game.module.battle.PVP_STATE.PVP_STATE_PREPARE_ATTACK,temp.getAttackee(),skillIndex,0);
                }
            }
            else if (myCtrl.voState is PvpStateIdle || myCtrl.voState is PvpStateClickMove)
            {
                //没在普攻或者idle之前需要先发送追踪数据，追踪目标选取为敌方最近单位
                //按照正常逻辑无目标时没有普攻按键所以不为0
                Vector3 masterPos = my.transform.position;
                int realSide;
                // raceType 0 searches side 1 and any other value searches side 0, within range 30
                // of the master.
                if (myCtrl.raceType == 0)
                {
                    realSide = 1;
                }
                else
                {
                    realSide = 0;
                }
                List<GameObject> liveTagets = OrcFindTargetManager.searchLiveTargets(masterPos, realSide, 30);
                if (liveTagets.Count > 0)
                {
                    // The first target in the returned list is the one chased.
                    GameObject targetGo = liveTagets[0];
                    Singleton<PvpNet>.Instance.sendPvpChase(my.transform.position.x, my.transform.position.z,
                        targetGo.GetComponent<PlayerStatusController>().PlayerId);
                }
            }
            // This runs whenever both conditions pass, whatever state the hero is in.
            SingletonUnity<PvpManager>.Instance.NextSkillIndex = skillIndex;
        }
        else
        {
            Debug.Log("skill in cd!");
        }
    }

    /// <summary>
    /// The ultimate effect is shown exactly while sp is at least 1000. The activeSelf checks make
    /// each call toggle the effect only on a change.
    /// </summary>
    public void castBigCheck(int newSp)
    {
        if (_daSkillFx == null)
        {
            return;
        }
        if (newSp >= 1000 && !_daSkillFx.activeSelf)
        {
            _daSkillFx.SetActive(true);
        }
        if (newSp < 1000 && _daSkillFx.activeSelf)
        {
            _daSkillFx.SetActive(false);
        }
    }

    public void diableMy()
    {
        this.GetComponent<UIButton>().enabled = false;
        this.cd_time_label.text = string.Empty;
        this.mask_spr.fillAmount = 0;

        if (_daSkillFx != null && _daSkillFx.activeSelf)
        {
            _daSkillFx.SetActive(false);
        }
    }

    /// <summary>
    /// Restores clicking and shows the effect again if sp has already reached 1000, undoing
    /// diableMy.
    /// </summary>
    public void enableMy(int aSp)
    {
        this.GetComponent<UIButton>().enabled = true;
        if (_daSkillFx != null && aSp >= 1000)
        {
            _daSkillFx.SetActive(true);
        }
    }
}
