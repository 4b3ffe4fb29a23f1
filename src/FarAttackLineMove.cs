/*
 * Runs a straight-line projectile skill. Once the caster's action reaches its delay point, the
 * move effect is spawned half a unit above the caster and pushed along the caster-to-target vector
 * for one second. After the first 0.2 seconds of flight, each unit returned by the target search
 * is damaged and given skill effects once, tracked by instance id; the projectile's position plays
 * no part in that choice. FINISH destroys the projectile when the second is up, and the flow is
 * interrupted after 10 seconds or when either unit disappears.
 */
using System.Collections.Generic;
using UnityEngine;

public class FarAttackLineMove : FarAttackFlow
{
    private int attackCount = 1;
    private Vector3 moveToward;
    /// <summary>
    /// Instance ids of units already hit during this cast.
    /// </summary>
    private HashSet<int> doAttackList;

    private int _targetRace;
    public FarAttackLineMove(GameObject pAttacker, GameObject pAttackee, OrcSkillModel skillModel, int skillLevel)
        : base(pAttacker, pAttackee, skillModel, skillLevel)
    {

    }

    public override void enter()
    {
        Animator fmAnimator = this.mAttacker.GetComponent<Animator>();
        if (fmAnimator != null)
        {
            ActionUtil.PlayAction(fmAnimator, this._skillModel);
        }
        _targetRace = mAttackee.GetComponent<VoStatusControll>().raceType;

        this.switchStatus(AttackFlowStatus.CAST_SKILL);
        doAttackList = new HashSet<int>();
    }

    public override void switchStatus(AttackFlowStatus targetStatus)
    {
        this.mFlowStatus = targetStatus;
        this._elapseTime = 0;
        switch (targetStatus)
        {
            case AttackFlowStatus.CAST_SKILL:
                // The start effect is placed half a unit above the caster and is not parented, so
                // it stays where it was spawned.
                if (this._skillModel.start_fx.Length > 0)
                {
                    this.startFxGo = GameObject.Instantiate(Resources.Load(this._skillModel.start_fx),
                                                            this.mAttacker.transform.position+new Vector3(0,0.5f,0),
                                                            Quaternion.identity)as GameObject;
                }
                break;
            case AttackFlowStatus.BULLET_FLY:
                if(startFxGo!=null){
                    GameObject.Destroy(startFxGo);
                }
                
                // This local variable hides the inherited explosionGo field; the projectile is
                // reached through bulletTransform, which is what FINISH and INTERRUPT destroy.
                GameObject explosionGo = GameObject.Instantiate(Resources.Load(this._skillModel.move_fx),
                                                                this.mAttacker.transform.position+new Vector3(0,0.5f,0),
                                                                Quaternion.identity)as GameObject;
                
                // moveToward is not normalized, so speed grows with distance: with the target 4
                // units away the projectile moves 6 units per second (4 × 1.5) and ends 6 units
                // from its start after one second.
                this.moveToward = this.mAttackee.transform.position - this.mAttacker.transform.position;
                this.bulletTransform = explosionGo.transform;

                
                explosionGo.transform.forward = moveToward;
                this._elapseTime = 0;

                break;
            case AttackFlowStatus.TARGET_EXPLOSION:
                break;

            case AttackFlowStatus.FINISH:
                if (this.explosionGo != null)
                {
                    GameObject.Destroy(this.explosionGo);
                }

                if (this.bulletTransform != null)
                {
                    GameObject.Destroy(this.bulletTransform.gameObject);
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
                break;
        }
    }
    public override void update()
    {
        // switchStatus never resets _sumElapseTime, so it caps the whole flow at 10 seconds.
        this._sumElapseTime += Time.deltaTime;

        if (this.mAttackee == null || this.mAttacker == null || this._sumElapseTime>10)
        {
            this.switchStatus(AttackFlowStatus.INTERRUPT);
            return;
        }

        switch (this.mFlowStatus)
        {
            case AttackFlowStatus.CAST_SKILL:
                Animator fmAnimator = this.mAttacker.GetComponent<Animator>();
                AnimatorStateInfo info = fmAnimator.GetCurrentAnimatorStateInfo(0);
                // The launch fires only while normalizedTime is within 0.15 after delay.
                if (info.IsName("Base Layer." + ActionUtil.getActionById(_skillModel.action_index)) && info.normalizedTime >= _skillModel.delay && info.normalizedTime < _skillModel.delay + 0.15f)
                {
                    this.switchStatus(AttackFlowStatus.BULLET_FLY);
                    
                }
                else
                {
                    this._elapseTime += Time.deltaTime;
                }
                break;
            case AttackFlowStatus.BULLET_FLY:
                if (this.bulletTransform != null)
                {
                    string subType=_skillModel.sub_type;
                    float param=float.Parse (subType.Split('-')[1], System.Globalization.CultureInfo.InvariantCulture);
                    float dis = Vector2.Distance(new Vector2(this.bulletTransform.position.x, this.bulletTransform.position.z), new Vector2(this.mAttacker.transform.position.x, this.mAttacker.transform.position.z));
                   
                        // Flight lasts one second of _elapseTime, which restarted at 0 on entering
                        // BULLET_FLY.
                        if (_elapseTime>1)
                        {
                        
                            this.switchStatus(AttackFlowStatus.FINISH);
                        }
                        else
                        {
                            
                            this.bulletTransform.position += this.moveToward * Time.deltaTime*1.5f;
                            this._elapseTime += Time.deltaTime;
                        }

                // Entering FINISH just above resets _elapseTime to 0, so no hits are dealt in that
                // frame.
                List<GameObject> goList= OrcFindTargetManager.searchTargets(_skillModel.target_type, mAttackee, mAttacker,_targetRace);
                foreach( GameObject go in goList)
                {
                    // Hits are tracked per game object instance, so each target counts once.
                    int id = go.GetInstanceID();	
                    if (doAttackList.Contains(id))
                    {
                        continue;
                    }
                    else
                    {
                        // Units are hit only after 0.2 seconds of flight. Before that they are
                        // skipped without being recorded, so they are hit on a later frame.
                        if (this._elapseTime > 0.2f)
                        {
                            VoStatusControll vo = go.GetComponent<VoStatusControll>();
                            OrcHurtRet ret = BattleFormula.attack(mAttacker.GetComponent<VoStatusControll>(), vo, _skillModel, _skillLevel);
                         
                            // The hit record and the buff step below still run when the unit's hp
                            // has already reached zero.
                            if (vo != null && vo.myHp > 0)
                            {
                                vo.decreaseHp((int)ret.damage, mAttacker, ret.crit);
                                OrcSkillManager.beatBack(go, mAttacker);
                            }
                            doAttackList.Add(id);
                            OrcBuffManager.afterSkillFx(go, mAttacker, this._skillModel, _skillLevel);
                        }
                            
                    }
                }
                }
                
                break;

            default:
                break;
        }
    }
}
