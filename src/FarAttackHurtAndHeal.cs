/*
 * Runs a ranged skill that plays the caster's action and waits for the animation to reach the
 * skill's delay point. It then spawns an area effect beside the midpoint between caster and target
 * and pulses it up to five times. Each pulse heals live allies of the caster's race within 5 units
 * of the effect and damages live units of the other race there, scaled by extra_param, with
 * lifesteal for the caster. enter() must run before update(), and switchStatus() resets
 * _elapseTime on every change, so pulse times count from the moment the area effect appears.
 * FINISH and INTERRUPT destroy every effect spawned, including the per-unit heal flashes kept in
 * effectGoSet.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class FarAttackHurtAndHeal :FarAttackFlow
{
    private int attackCount = 1;
    private Vector3 moveToward;
    private HashSet<int> doAttackList;
    private bool doAttack;

    private int _targetRace;
    /// <summary>
    /// Pulse times in seconds after TARGET_EXPLOSION starts; _timeIndex points at the next one that
    /// has not fired yet.
    /// </summary>
    private List<float> hurtTimeSequence;
    private int _timeIndex;
    private bool animatorPlaying;
    /// <summary>
    /// Heal flashes spawned on each healed unit, kept so FINISH or INTERRUPT can destroy them
    /// together.
    /// </summary>
    private HashSet<Object> effectGoSet;

    public FarAttackHurtAndHeal(GameObject pAttacker, GameObject pAttackee, OrcSkillModel skillModel, int skillLevel)
        : base(pAttacker,pAttackee,skillModel,skillLevel)
    {

    }

    public override void enter()
    {
        Animator pAnimator = this.mAttacker.GetComponent<Animator>();
        if (pAnimator != null)
        {
            ActionUtil.PlayAction(pAnimator, this._skillModel);
        }
        // CAST_SKILL only touches the start effect, so the fields below can be set after the
        // switch.
        this.switchStatus(AttackFlowStatus.CAST_SKILL);
        doAttackList = new HashSet<int>();
        _targetRace = mAttackee.GetComponent<VoStatusControll>().raceType;
        animatorPlaying = false;
        hurtTimeSequence =new List<float>();
        hurtTimeSequence.Add(0.3f);
        hurtTimeSequence.Add(1.2f);
        hurtTimeSequence.Add(2.1f);
        hurtTimeSequence.Add(3.0f);
        hurtTimeSequence.Add(3.9f);
        _timeIndex = 0;

        effectGoSet= new HashSet<Object>();
    }

    public override void switchStatus(AttackFlowStatus targetStatus)
    {
        this.mFlowStatus = targetStatus;
        this._elapseTime = 0;
        switch (targetStatus)
        {
            case AttackFlowStatus.INIT_DEALY:
                break;
            case AttackFlowStatus.CAST_SKILL:
                if (this._skillModel.start_fx.Length > 0)
                {
                    // The start effect is spawned at the caster; when skeleton_path is set it is
                    // then re-parented to a bone of the caster.
                    this.startFxGo = GameObject.Instantiate(Resources.Load(this._skillModel.start_fx), this.mAttacker.transform.position, Quaternion.identity) as GameObject;

                    if (this._skillModel.skeleton_path.Length > 0)
                    {
                        // skeleton_path holds 'bonePath|x|y|z'; the offsets are parsed with the
                        // invariant culture so a decimal point reads the same on any system
                        // locale, and the effect follows the bone afterwards.
                        String []paramStrs=_skillModel.skeleton_path.Split('|');
                        string path=paramStrs[0];
                        string offsetX=paramStrs[1];
                        string offsetY=paramStrs[2];
                        string offsetZ=paramStrs[3];
                        Transform pTransform=  mAttacker.transform.Find(path);
                        startFxGo.transform.parent=pTransform;
                        startFxGo.transform.localPosition=new Vector3(float.Parse(offsetX, System.Globalization.CultureInfo.InvariantCulture),float.Parse(offsetY, System.Globalization.CultureInfo.InvariantCulture),float.Parse(offsetZ, System.Globalization.CultureInfo.InvariantCulture));
                        //Attach fx GameObject to skeleton by skeletonPath;
                    }
                    

                }
                break;
            case AttackFlowStatus.BULLET_FLY:
                break;
            case AttackFlowStatus.TARGET_EXPLOSION:
                if (this._skillModel.move_fx.Length > 0)
                {
                    // The effect sits halfway along the caster-to-target line, pushed 2.5 units
                    // sideways by turning the unit direction 90 degrees about Y. E.g. caster at
                    // (0,0,0) and target at (10,0,0) give halfPos (5,0,0) and offset (0,0,-2.5),
                    // so the effect lands at (5,0,-2.5).
                    Vector3 halfPos = (this.mAttackee.transform.position - this.mAttacker.transform.position)/2.0f;
                    Vector3 uptionOffset =  Quaternion.Euler(new Vector3(0,90,0))*(this.mAttackee.transform.position - this.mAttacker.transform.position).normalized*2.5f;
                    
                    Vector3 pos = this.mAttacker.transform.position + halfPos+uptionOffset;
                    this.explosionGo = GameObject.Instantiate(Resources.Load(this._skillModel.move_fx), pos, Quaternion.identity) as GameObject;
                }
              
                break;
            // Tear-down destroys the start effect, the area effect, any bullet object and every
            // heal flash; INTERRUPT below does the same.
            case AttackFlowStatus.FINISH:
                if (this.startFxGo != null)
                {
                    GameObject.Destroy(this.startFxGo);
                }
                if (this.explosionGo != null)
                {
                    GameObject.Destroy(this.explosionGo);
                }
                if (this.bulletTransform != null)
                {
                    GameObject.Destroy(this.bulletTransform.gameObject);
                }
                if (effectGoSet != null)
                {
                    foreach (Object effectGo in effectGoSet)
                    {
                        GameObject.Destroy(effectGo);
                    }
                   
                    effectGoSet.Clear();
                }
                break;
            case AttackFlowStatus.INTERRUPT:
                if (this.startFxGo != null)
                {
                    GameObject.Destroy(this.startFxGo);
                }
                if (this.bulletTransform != null)
                {
                    GameObject.Destroy(this.bulletTransform.gameObject);
                }
                if (this.explosionGo != null)
                {
                    GameObject.Destroy(this.explosionGo);
                }
                if (effectGoSet != null)
                {
                    foreach (Object effectGo in effectGoSet)
                    {
                        GameObject.Destroy(effectGo);
                    }
                    
                    effectGoSet.Clear();
                }
                break;
        }
    }
    public override void update()
    {
        // switchStatus never resets _sumElapseTime, so it caps the whole flow: after 10 seconds in
        // total, or once either unit is gone, the flow is interrupted.
        this._sumElapseTime += Time.deltaTime;

        if (this.mAttackee == null || this.mAttacker == null || this._sumElapseTime>10)
        {
            this.switchStatus(AttackFlowStatus.INTERRUPT);
            return;
        }
        // The caster's animator state is read every frame, though only CAST_SKILL uses it.
        Animator fmAnimator = this.mAttacker.GetComponent<Animator>();
        AnimatorStateInfo info = fmAnimator.GetCurrentAnimatorStateInfo(0);
        this._elapseTime += Time.deltaTime;
        switch (this.mFlowStatus)
        {
        case AttackFlowStatus.INIT_DEALY:
            break;
        case AttackFlowStatus.CAST_SKILL:
            // The integer part of normalizedTime counts completed plays of the clip and the
            // fraction is progress, so a delay of 0.5 fires halfway through the action; it only
            // fires while the named action state is current.
            if (info.IsName("Base Layer." + ActionUtil.getActionById(_skillModel.action_index)) && info.normalizedTime>=_skillModel.delay)
            {
                switchStatus(AttackFlowStatus.TARGET_EXPLOSION);
            }
            break;
        case AttackFlowStatus.BULLET_FLY:
            break;

        case AttackFlowStatus.TARGET_EXPLOSION:
            
            
               
                // Entering FINISH resets _elapseTime to 0, so the pulse check below cannot fire in
                // the same frame, and pulses timed beyond attack_cost never happen. E.g.
                // attack_cost 2 gives pulses at 0.3 and 1.2 only.
                if (_elapseTime > _skillModel.attack_cost)
                {
                    this.switchStatus(AttackFlowStatus.FINISH);
                }
                // At most one pulse fires per frame because the index advances by one; a long
                // frame that crosses two pulse times fires the second on the next frame.
                if(_timeIndex<hurtTimeSequence.Count && _elapseTime>=hurtTimeSequence[_timeIndex]){
                    _timeIndex++;
                   // Allies are live units of the caster's race within 5 units of the area effect.
                   List<GameObject> tmpHealTargetGoList= OrcFindTargetManager.searchLiveTargets(explosionGo.transform.position
                                                         ,mAttacker.GetComponent<VoStatusControll>().raceType
                                              ,5f);
                    // Each pulse heals a sixth of healCalc using integer division: a heal of 125
                    // gives 20 per pulse, so all five pulses give 100.
                    int addHp= BattleFormula.healCalc(mAttacker.GetComponent<VoStatusControll>(),_skillModel,_skillLevel)/6;
                    foreach(GameObject tmpGo in tmpHealTargetGoList){
                        VoStatusControll tmpVoStatusC=tmpGo.GetComponent<VoStatusControll>();
                        tmpVoStatusC.addHp(addHp);
                        // The floating number goes to whichever UI is present: the battle UI
                        // manager if it exists, otherwise the PvP or craft panel chosen by scene
                        // id. In any other scene no number is shown.
                        if(SingletonUnity<OrcUiManager>.Instance!=null){
                        SingletonUnity<OrcUiManager>.Instance.showUiNumber(addHp,tmpGo.transform.position,true);
                        }
                        else if(SingletonUnity<LongExistManager>.Instance.getSceneId()==ConstGame.PVP_ID)
                        {
                        UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showUiNumber(addHp, tmpGo.transform.position, true);
                        }  
                        else if(SingletonUnity<LongExistManager>.Instance.getSceneId()==ConstGame.CRAFT_ID)
                        {
                         UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showUiNumber(addHp, tmpGo.transform.position, true);
                        }
                        tmpVoStatusC.createHpBar();
                        // Each heal flash is recorded so it can be destroyed when the flow ends.
                        Object greenFx= GameObject.Instantiate(Resources.Load("Fx/Common_Heal_Green_01"), tmpGo.transform.position, Quaternion.identity);
                        effectGoSet.Add(greenFx);
                    }
                
                Vector3 pPosition= explosionGo.transform.position;
                int raceType;
               
                    // Enemies are taken as the other race: 0 maps to 1, and any other value maps
                    // to 0.
                    if( mAttacker.GetComponent<VoStatusControll>().raceType==0){
                    raceType=1;
                }else{
                    raceType=0;
                }
             List<GameObject> targetGoList= OrcFindTargetManager.searchLiveTargets(pPosition
                                                 ,raceType
                                              ,5f);
                VoStatusControll attackerVoStatusC=mAttacker.GetComponent<VoStatusControll>();
            foreach (GameObject targetGo in targetGoList)
            {
                VoStatusControll vo = targetGo.GetComponent<VoStatusControll>();
                if (vo != null && vo.myHp > 0)
                {
                    OrcHurtRet ret = BattleFormula.attack(attackerVoStatusC, vo, _skillModel, _skillLevel);
                    // The formula damage is scaled by extra_param, parsed as a float; e.g. 40
                    // damage with extra_param '0.5' deals 20. The cast to int then drops any
                    // fraction.
                    float damage = ret.damage*float.Parse(_skillModel.extra_param, System.Globalization.CultureInfo.InvariantCulture);
                    vo.decreaseHp((int)damage, mAttacker, ret.crit);
                    OrcSkillManager.beatBack(targetGo, mAttacker);

                    // Only units that are idling or preparing to attack are moved into the hurt
                    // state; units in any other state keep it.
                    if (vo.voState is LiveStatePrepareAttack || vo.voState is LiveStateIdle)
                    {
                        vo.voState.transferState(new LiveStateHurt(targetGo,mAttacker));
                    }
                    // Lifesteal is applied for each damaged unit and is based on the scaled
                    // damage.
                    if (damage > 0)
                    {
                        float bloodGet = BattleFormula.bloodGet(attackerVoStatusC, damage);
                        attackerVoStatusC.addHp( (int)bloodGet);
                    }
                }

            }

                
            }
            break;
        }
    }

    
}
