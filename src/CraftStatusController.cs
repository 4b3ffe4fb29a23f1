/*
 * Drives one fighter in the networked craft battle, extending VoStatusControll with an owning
 * player id, its own state map and a floating hp bar. Start builds the fighter's skills from the
 * monster or hero tables, capped by a count set by monster status or hero quality, and gives
 * high-quality heroes their passive buffs. decreaseHp, addHp and changeSp do not touch hp or sp;
 * they filter values through buffs and send property changes through CraftNet, but only from the
 * client that owns the relevant fighter. doChangeHp and doChangeSp are where hp and sp are
 * applied, clamped and shown, and doChangeHp also runs the death sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using game.module.battle;
using UnityEngine;
using UnityEngine.UI;

public class CraftStatusController: VoStatusControll
{
    /// <summary>
    /// Created on first need by createHpBar and destroyed when the fighter dies.
    /// </summary>
    private CraftUiHpCtrl _myHpUi;

    /// <summary>
    /// Compared with NetData.mPlayerData.mID to decide whether this client reports changes made to
    /// this fighter or by it.
    /// </summary>
    public int PlayerId
    {
        get;
        set;
    }
    

    public override void initStates()
    {
        // Idle uses the craft-specific state, while prepare-attack and die reuse the live states;
        // doChangeHp moves to CraftStateDie directly rather than through this map.
        stateMap = new Dictionary<VO_STATE, VisibleObjectState>();
        stateMap.Add(VO_STATE.IDLE, new CraftStateIdle(this.gameObject));
        stateMap.Add(VO_STATE.PREPARE_ATTACK, new LiveStatePrepareAttack(this.gameObject));
        stateMap.Add(VO_STATE.DIE, new LiveStateDie(this.gameObject));
    }

    void Awake()
    {
        // Built in Awake so the map exists before Start, which runs later in Unity's lifecycle,
        // looks any state up.
        initStates();
    }

    // Use this for initialization
    void Start()
    {
        if (voState != null)
        {
            voState.enter();
        }

        if (this.gameObject.animation != null)
        {
            this.gameObject.animation.wrapMode = WrapMode.Loop;
            this.gameObject.animation["Attack01"].wrapMode = WrapMode.Once;
            this.gameObject.animation["Dead"].wrapMode = WrapMode.Once;
        }

        // doChangeHp later uses this damage manager to work out the sp a killer gains from its own
        // skill buffs.
        _damageManager = new VoDamageManager();
        float skillCdRate = getSkillCdRate();
        // Animator speed is the inverse of the cooldown rate: a rate of 0.8 plays animations at
        // 1.25 times speed, a rate of 2 at half speed.
        this.gameObject.GetComponent<Animator>().speed = 1F / skillCdRate; //进一步加速属性动画片

        // Cap on skill-list entries examined: 5 for monsters; for heroes, 4 at quality 3 or more,
        // 3 at quality 1 or 2, and 2 otherwise.
        int AutoAttackCount = 5;
        string skillIdListStr = "";
        // Stays empty for heroes; only the monster branch fills and reads it.
        string[] skillLvs = new string[]{};
        // A positive monster id marks this fighter as a monster; any other value takes the hero
        // path.
        if (monsterModel.id > 0)
        {
            skillIdListStr = monsterModel.skilllist;
            skillLvs = monsterModel.skilllv.Split(new char[] { '-' });
        }
        else
        {
            if (heroCore == null)
            {
                // Falls back to the player's own hero collection; a core must be found, because
                // quality and skill levels are read from it next.
                heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(heroModel.id);
            }
            int quality = heroCore.mQuality;
            if (quality >= 3)
            {
                AutoAttackCount = 4;
            }
            else if (quality >= 1)
            {
                AutoAttackCount = 3;
            }
            else
            {
                AutoAttackCount = 2;
            }
            skillIdListStr = heroModel.skill_list;
        }
        skills = new List<HeroSkillBase>();
        skillMap = new Dictionary<int, HeroSkillBase>();

        // Example: the list "101-102-103" with a cap of 2 examines only the first two entries;
        // each entry must parse as an integer, or int.Parse throws.
        string[] skillIdList = skillIdListStr.Split(new char[] { '-' });
        int autoCount = 0;
        int index = 0;
        foreach (string skillId in skillIdList)
        {
            if (autoCount >= AutoAttackCount)
            {
                break;
            }
            // The count rises before the lookups below, so an entry dropped by continue still uses
            // one slot of the cap.
            index = autoCount++;
            int sId = int.Parse(skillId);

            OrcSkillModel skillModel = CTable<int, OrcSkillModel, OrcSkillList>.Find(sId);
            // A table row with id 0 counts as no such skill, and the entry is dropped, as it is
            // when the skill factory returns null.
            if (skillModel.id == 0)
            {
                continue;
            }
            HeroSkillBase skill = OrcSkillManager.initSkillByModel(this.gameObject, heroModel, skillModel, raceType);
            if (skill == null)
            {
                continue;
            }
            //技能等级
            if (monsterModel.id > 0)
            {
                // index is the entry's position in the skill list, skipped entries included, so
                // each skill keeps its own level. Monster levels come from the dash-separated
                // skilllv string.
                skill._skillLevel = int.Parse(skillLvs[index]);
            }
            else
            {
                // Hero levels are read from heroCore.skillList at the same position, so that list
                // needs at least as many entries as are examined.
                skill._skillLevel = heroCore.skillList[index].level;
            }

            // Only skills flagged for display, on fighters of race type 0, are offered to the
            // craft UI skill list.
            if (skillModel.ui_show == 1 && raceType == 0)
            {
                SingletonUnity<CraftManager>.Instance.uiSkillList.Add(new HeroAndSkill(this.gameObject, skill));
            }
            preloadSkillFxs(skillModel);
            skills.Add(skill);
            // Skill ids must be unique within the list, because Dictionary.Add throws on a
            // repeated key.
            skillMap.Add(sId, skill);
        }
        // Heroes of quality 6 or more get every passive in passive_skill, all at the level of
        // skillList[4].
        if (monsterModel.id <= 0)
        {
            int quality = heroCore.mQuality;
            if (quality >= 6)
            {
                int skillLevel = heroCore.skillList[4].level;
                string[] passiveSkillIds = heroModel.passive_skill.Split(new char[] { '-' });
                foreach (string id in passiveSkillIds)
                {
                    int sId = int.Parse(id);
                    initPassiveBuff(sId, skillLevel);
                }
            }
        }
    }

    /// <summary>
    /// Filters incoming damage and reports it; myHp is not lowered here.
    /// </summary>
    public override void decreaseHp(int hurtVal, GameObject attackerGo, bool isCrit = false)
    {
        // While newGuideProtect is set, the hit is ignored entirely: no reflection, stats or sp
        // gain.
        if (newGuideProtect)
        {
            return;
        }

        bool isDizzy = false;
        // Buffs run in list order and each sees the value left by the earlier ones, so reordering
        // buffList can change the final damage.
        foreach (OrcBuffBase buff in buffList)
        {
            if (buff is ImmunityDamageBuff)
            {
                hurtVal = ((ImmunityDamageBuff)buff).doAction(hurtVal);
            }
            else if (buff is AbsorbDamageAndHealBuff)
            {
                hurtVal = ((AbsorbDamageAndHealBuff)buff).doAbsorb(hurtVal);
            }
            else if (buff is AbsorbDamageAndHurtBuff)
            {
                hurtVal = ((AbsorbDamageAndHurtBuff)buff).doAbsorb(hurtVal);
            }
            else if (buff is ReduceDamageBuff)
            {
                hurtVal = ((ReduceDamageBuff) buff).doReduceHurt(hurtVal);
            }
            else if (buff is PropertyBuff)
            {
                List<AttributeBuffBean> ls = ((PropertyBuff) buff).getBuff();
                foreach (AttributeBuffBean bean in ls)
                {
                    // A property entry of type 3 with a value below 1 marks the hit as dizzying,
                    // which triggers the hit effect further down.
                    if (bean.propertyType == 3 && bean.value < 1)
                    {
                        isDizzy = true;
                        break;
                    }
                }
            }


            if (buff is BeatBackBuff)
            {
                BeatBackBuff buffTmp = (BeatBackBuff) buff;
                // Reflection takes the damage as reduced by the buffs before this one, truncated:
                // a rate of 0.3 on 55 reflects 16. It uses this object as the attacker, so the
                // reflected hit goes through the attacker's own buffs and reporting.
                int beatBackVal = (int) (buffTmp.getBeatBackRate() * hurtVal);
                if (attackerGo != null && attackerGo.GetComponent<VoStatusControll>() != null && beatBackVal > 0)
                {
                    attackerGo.GetComponent<VoStatusControll>().decreaseHp(beatBackVal, this.gameObject); // 反弹不再播摇晃
                }
            }
        }

        // Reflection has already happened by the time this check drops hits on a dead fighter or
        // hits reduced to zero or below.
        if (voState is LiveStateDie ||
            hurtVal <= 0)
        {
            return;
        }

        if (attackerGo != null)
        {
            // Totals are keyed by the attacker's heroModel id, so attackers that share a model add
            // to one entry.
            OrcHeroModel attackModel = attackerGo.GetComponent<VoStatusControll>().heroModel;
            int monsterId = attackModel.id;

            if (!SingletonUnity<CraftManager>.Instance.hurtStat.ContainsKey(monsterId))
            {
                SingletonUnity<CraftManager>.Instance.hurtStat.Add(monsterId, hurtVal);
            }
            else
            {
                SingletonUnity<CraftManager>.Instance.hurtStat[monsterId] += hurtVal;
            }
        }

        if (attackerGo != null)
        {
            CraftStatusController atkCtrl = attackerGo.GetComponent<CraftStatusController>();
            // Only the client that owns the attacker reports the hit, so other clients processing
            // the same hit send nothing.
            if (atkCtrl.PlayerId == NetData.mPlayerData.mID)
            {
                Singleton<CraftNet>.Instance.sendPropChange(this.PlayerId, this.uuid, atkCtrl.PlayerId, atkCtrl.uuid,
                    PVP_PROPERTIES.PVP_PROP_HP, -hurtVal, isCrit);
            }
        }

        // Skill buffs of type 8 heal by their value on every hit taken; addHp reports this only
        // when the local player owns this fighter.
        foreach (Buff4Skill buff in buffSkillList)
        {
            if (buff.type == 8)
            {
                int healHp = (int) buff.value;
                addHp(healHp);
            }
        }
        // For this one hero id, speed rises as hp falls: 2.3 - 1.1 × hp/maxHp gives 1.2 at full
        // hp, 1.75 at half and 2.3 at zero. It uses myHp from before this hit and creates the
        // speed buff on first use.
        if (this.heroModel.id == 3008)
        {
            float speedTimes = 2.3f - 1.1f*myHp / getMaxHp();
            if (!longBuffMap.ContainsKey(LONG_BUFF_TYPE.SPEED))
            {
                longBuffMap.Add(LONG_BUFF_TYPE.SPEED, new LongBuffSpeed(this.gameObject));
            }
            LongBuffSpeed buff = (LongBuffSpeed)longBuffMap[LONG_BUFF_TYPE.SPEED];
            buff.setSpeedUpRate(speedTimes);
        }

        if (isDizzy && attackerGo != null)
        {
            OrcSkillModel sModel = CTable<int, OrcSkillModel, OrcSkillList>.Find(40002); // 受击特效
            OrcBuffManager.afterSkillFx(attackerGo, gameObject, sModel, 200);
        }
        //受击怒气变化
        int maxHp = getMaxHp();
        int heroId = this.heroModel.id;
        HeroModel model = CTable<int, HeroModel, HeroList>.Find(heroId);
        float rate = 1f;
        // Sp gain is scaled by the hero's position: position 1 and any unlisted position keep 1,
        // position 2 uses 0.85 and position 3 uses 0.8.
        switch (model.position)
        {
            case 1:
                rate = 1F;
                break;
            case 2:
                rate = 0.85F;
                break;
            case 3:
                rate = 0.8F;
                break;
        }
        // The gain is in thousandths of max hp: 200 damage on 1000 max hp at position 2 gives 200
        // × 0.85 / 1000 × 1000 = 170, truncated; doChangeSp keeps sp within its range.
        int changeValue = (int) (hurtVal * rate / maxHp * 1000);
        changeSp(changeValue);
    }


    /// <summary>
    /// Positive heals are reported with caster ids 0, and only by the owner's client; zero or
    /// negative values are ignored.
    /// </summary>
    public override void addHp(int hpVal)
    {
        if (hpVal <= 0)
        {
            return;
        }
        if (PlayerId == NetData.mPlayerData.mID)
        {
            Singleton<CraftNet>.Instance.sendPropChange(PlayerId, uuid, 0, 0,
                    PVP_PROPERTIES.PVP_PROP_HP, hpVal, false);
        }
    }

    /// <summary>
    /// Works like addHp but for sp, and sends a change of any sign, zero included.
    /// </summary>
    public override void changeSp(int changeValue)
    {
        if (PlayerId == NetData.mPlayerData.mID)
        {
            Singleton<CraftNet>.Instance.sendPropChange(PlayerId, uuid,
                0, 0,
                PVP_PROPERTIES.PVP_PROP_SP, changeValue, false);  
        }
    }

    /// <summary>
    /// A val of 0 takes the damage branch and shows a 0.
    /// </summary>
    public void doChangeHp(int val, bool isCrit, CraftStatusController casterCtrl)
    {
        this.myHp += val;
        if (val > 0)
        {
            // Heals are capped at max hp: 900 + 300 with a max of 1000 ends at 1000, though the
            // number shown is still 300.
            int maxHp = getMaxHp();
            if (this.myHp > maxHp)
            {
                this.myHp = maxHp;
            }
            UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showUiNumber(val, transform.position, true);

            // A heal on a fighter already in the die state does not bring its bar back.
            if (!(voState is LiveStateDie) && this.myHp > 0)
            {
                createHpBar();
            }
        }
        else
        { // val <= 0
            if (!isCrit)
            {
                UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showUiNumber(val, transform.position, false);
            }
            else
            {
                UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showUiCrit(val, transform.position, false);
            }
            
            // The death sequence runs once; later calls return here and leave hp at or below zero.
            if (this.myHp <= 0)
            { // 死亡
                if (voState is LiveStateDie)
                {
                    return;
                }
                // When the camera's master dies, the master moves to the living group-0 object
                // with the smallest attack distance under 10; if none qualifies, the master and
                // the camera stay as they are.
                if (this.gameObject == SingletonUnity<CraftManager>.Instance.masterGo)
                {
                    HashSet<GameObject> objs = OrcFindTargetManager.getLivingObjs(0);
                    GameObject nextTarget = null;
                    float distanceTarget = 10;
                    foreach (GameObject go in objs)
                    {
                        if (go == this.gameObject || go == null)
                        {
                            continue;
                        }
                        VoStatusControll other = go.GetComponent<VoStatusControll>();
                        if (other.myHp <= 0)
                        {
                            continue;
                        }
                        if (other.getAttackDistance() < distanceTarget)
                        {
                            nextTarget = go;
                            distanceTarget = other.getAttackDistance();
                        }
                    }
                    if (nextTarget != null)
                    {
                        SingletonUnity<CraftManager>.Instance.masterGo = nextTarget;
                        MouseFollow_ForRPG_CSharp follow = Camera.main.gameObject.GetComponent<MouseFollow_ForRPG_CSharp>();
                        follow.target = nextTarget;
                    }
                }
               
                diableSkills();
                // The death switch is sent once, only by the owner: a fighter already in the die
                // state returned above.
                if (PlayerId == NetData.mPlayerData.mID)
                {
                    Singleton<CraftNet>.Instance.sendSwitchStatus(this.gameObject, PVP_STATE.PVP_STATE_DIE);
                }
                // The state switch and the Disappear coroutine run on every client, while the
                // network message above comes only from the owner.
                voState.transferState(new CraftStateDie(this.gameObject));
                StartCoroutine(Disappear(this.gameObject));

                if (casterCtrl != null)
                {
                    // Only a hero caster (monster id 0) gains sp for the kill; the gain goes
                    // through changeSp, so only the caster's owner reports it.
                    if (casterCtrl.monsterModel.id == 0)
                    {
                        int addSpVal = _damageManager.dieAddSp(casterCtrl.buffSkillList);
                        casterCtrl.changeSp(addSpVal);
                    }
                }
                // Race-type-1 monsters add their money to the battle's gold total and show it;
                // zero or negative money adds nothing.
                if (raceType == 1)
                {
                    if (monsterModel.id > 0)
                    {
                        int addGold = monsterModel.money;
                        if (addGold > 0)
                        {
                            PanelBattleScript.mInstance.endGoldCount += addGold;
                            SingletonUnity<OrcUiManager>.Instance.showUiGold(addGold, this.transform.position);
                        }
                    }
                }

                if (_myHpUi != null)
                {
                    GameObject.Destroy(_myHpUi.gameObject);
                }
            }
            else
            {
                // A surviving fighter's bar is created on its first damage and refreshed on later
                // hits.
                createHpBar();
            }
        }
    }

    /// <summary>
    /// The first call builds the bar from the prefab path under the main craft panel and binds it
    /// to this fighter; later calls only refresh it.
    /// </summary>
    public override void createHpBar()
    {
        if (_myHpUi == null)
        {
            CraftUiMain mainUi = UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel);
            _myHpUi = Singleton<HudManager>.Instance.Create<CraftUiHpCtrl>("craft/CrafrHpBar", mainUi.transform);
            _myHpUi.Init(this);
        }
        else
        {
            _myHpUi.changeHp();
        }
    }


	public void doDie()
	{
	}

    /// <summary>
    /// Pushes a race-type-1 object directly away from the PvpManager master, 2.5 units by default,
    /// at four times this fighter's move speed per second, until it is within 0.1 of the end point.
    /// </summary>
    IEnumerator DieBeatBack(GameObject go)
    {
        if (raceType == 1)//target
        {
            Vector3 rayOrigin = new Vector3(go.transform.position.x, 0.2f, go.transform.position.z);
            Vector3 rayDirection = go.transform.position - SingletonUnity<PvpManager>.Instance.masterGo.transform.position;
            Ray ray = new Ray(rayOrigin, rayDirection);
            float beatBackDistance = 2.5f;
            RaycastHit hit;
            // A hit within 5 units that is closer than 2.5 shortens the push to the hit distance
            // minus 0.5, never below 0: a hit at 1.8 gives 1.3, one at 0.3 gives 0.
            if (Physics.Raycast(ray, out hit, 5))
            {
                Vector3 hitPoint = hit.point;
                float rayDistance = Vector3.Distance(hitPoint, rayOrigin);
                if (rayDistance < beatBackDistance)
                {
                    rayDistance -= 0.5f;
                    rayDistance = rayDistance < 0 ? 0.0f : rayDistance;
                    beatBackDistance = rayDistance;
                }
            }

            Vector3 endPosition = rayOrigin + beatBackDistance * rayDirection.normalized;
            // The end point is set to ground level, because the ray starts 0.2 up and its
            // direction need not be level.
            endPosition.y = 0;
            float beatBackTime = 0;
            while (Vector3.Distance(endPosition, go.transform.position) > 0.1f)
            {
                float moveSpeed = this.heroModel.move_speed;
                go.transform.position = Vector3.MoveTowards(go.transform.position, endPosition, Time.deltaTime * moveSpeed * 4);
                yield return null;
            }
        }
    }

    /// <summary>
    /// Keeps sp within 0 to 1000: 950 + 100 ends at 1000 and 30 - 50 ends at 0. When requested, the
    /// tip shows the requested change, not the clamped one.
    /// </summary>
    public void doChangeSp(int changeValue, bool isShowTip)
    {
        this.mySp += changeValue;
        if (mySp > 1000)
        {
            mySp = 1000;
        }
        else if (mySp < 0)
        {
            mySp = 0;
        }
        CraftUiMain mainUi = UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel);
        if (isShowTip)
        {
            mainUi.showUiEnergy(changeValue, transform.position);
            
        }
    }
}
