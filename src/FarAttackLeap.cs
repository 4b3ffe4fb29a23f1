/*
 * Runs a bouncing projectile skill. After the caster's action reaches its delay point, a
 * projectile flies to the target and deals a hit, then picks another random target and flies on.
 * It stops once it has made one hit per damage multiplier, runs out of other targets or loses its
 * target. The multipliers come from the constructor: either the '|'-separated list in extra_param
 * or a single 1.2. switchStatus() spawns and destroys the effects for each stage, while update()
 * steers the projectile and counts hits in _effectCount; enter() must run first because it creates
 * effectGos. The flow is interrupted after 10 seconds or when either unit disappears.
 */
using System.Collections.Generic;
using UnityEngine;

public class FarAttackLeap : FarAttackFlow
{
    private int attackCount = 1;
    private Vector3 moveToward;
    private HashSet<int> doAttackList;

    private Transform headTransform;
    private bool hitGround;

    private GameObject _tmpTargetGo;
    private List<GameObject> effectGos;
    private int _effectCount;
    private bool isDoHurt;

    private GameObject bulletFxGo;


    private   int _targetRace;

    /// <summary>
    /// Damage multiplier for each hit in order; its length is the maximum number of hits.
    /// </summary>
    private List<float> hurtRates;

    public FarAttackLeap(GameObject pAttacker, GameObject pAttackee, OrcSkillModel skillModel, int skillLevel, bool pIsLeapEnable)
        : base(pAttacker, pAttackee, skillModel, skillLevel)
    {
       
        // With leaping on, extra_param lists one multiplier per hop: '1|0.8|0.5' allows three hits
        // at full, 80% and 50% damage.
        if (pIsLeapEnable)
        {
            string leayExtraParam=this._skillModel.extra_param;
            string[] rates=leayExtraParam.Split('|');
            hurtRates=new List<float>();
            foreach(string rateStr in rates){
                hurtRates.Add( float.Parse(rateStr, System.Globalization.CultureInfo.InvariantCulture));
                }
        }
        else
        {
            hurtRates=new List<float>();
            hurtRates.Add(1.2f);
        }
    }

    public override void enter()
    {
        Animator pAnimator = this.mAttacker.GetComponent<Animator>();
        if (pAnimator != null)
        {
            ActionUtil.PlayAction(pAnimator, this._skillModel);
        }
        isDoHurt=false;
        _effectCount = 0;
        effectGos = new List<GameObject>();
        this.switchStatus(AttackFlowStatus.CAST_SKILL);
        this._tmpTargetGo=null;
        _targetRace = mAttackee.GetComponent<VoStatusControll>().raceType;
        bulletFxGo=null;
    }

    public override void switchStatus(AttackFlowStatus targetStatus)
    {
        this.mFlowStatus = targetStatus;
        this._elapseTime = 0;
        switch (targetStatus)
        {

            case AttackFlowStatus.CAST_SKILL:
                // The start effect appears only when both a bone path and an effect are set; it is
                // parented to the bone at the offset given in 'bonePath|x|y|z'.
                if (_skillModel.skeleton_path.Length > 0 && this._skillModel.start_fx.Length > 0)
                {
                    
                    string[] paramStrs = _skillModel.skeleton_path.Split('|');
                    string path = paramStrs[0];
                    string offsetX = paramStrs[1];
                    string offsetY = paramStrs[2];
                    string offsetZ = paramStrs[3];
                    Transform pTransform = mAttacker.transform.Find(path);
                     startFxGo = GameObject.Instantiate(Resources.Load(this._skillModel.start_fx))as GameObject;
                     startFxGo.transform.parent = pTransform;
                     startFxGo.transform.localPosition = new Vector3(float.Parse(offsetX, System.Globalization.CultureInfo.InvariantCulture), float.Parse(offsetY, System.Globalization.CultureInfo.InvariantCulture), float.Parse(offsetZ, System.Globalization.CultureInfo.InvariantCulture));

                    
                }
                break;
            case AttackFlowStatus.BULLET_FLY:
                if(startFxGo!=null){
                    GameObject.Destroy(startFxGo);
                }

                if(this._skillModel.move_fx.Length>0) {

                    // The projectile starts half a unit above the caster, facing the caster's
                    // forward direction.
                    bulletFxGo = GameObject.Instantiate(Resources.Load(this._skillModel.move_fx),this.mAttacker.transform.position+new Vector3(0,0.5f,0),Quaternion.identity)as GameObject;
                    bulletFxGo.transform.forward=this.mAttacker.transform.forward;

                    if (this._skillModel.skeleton_path.Length > 0)
                    {
                        
                        string[] paramStrs = _skillModel.skeleton_path.Split('|');
                        string path = paramStrs[0];
                        string offsetX = paramStrs[1];
                        string offsetY = paramStrs[2];
                        string offsetZ = paramStrs[3];
                        Transform pTransform = mAttacker.transform.Find(path);
                        // A throwaway object parented to the bone converts the local offset into a
                        // world position. The projectile takes that position but not the bone as
                        // its parent, so it flies freely.
                        GameObject bulletDummyGo = new GameObject();
                        bulletDummyGo.transform.parent = pTransform;
                        bulletDummyGo.transform.localPosition = new Vector3(float.Parse(offsetX, System.Globalization.CultureInfo.InvariantCulture), float.Parse(offsetY, System.Globalization.CultureInfo.InvariantCulture), float.Parse(offsetZ, System.Globalization.CultureInfo.InvariantCulture));
                        bulletFxGo.transform.position = bulletDummyGo.transform.position;
                        Object.Destroy(bulletDummyGo);
                        //Attach fx GameObject to skeleton by skeletonPath;
                    }
                }
                // The first hop aims at the original target.
                isDoHurt=true;
                _tmpTargetGo=mAttackee;
                break;

            case AttackFlowStatus.FINISH:
                if(bulletFxGo!=null){
                    GameObject.Destroy(bulletFxGo);
                }


                // Hit effects stay alive until the flow ends.
                if(effectGos.Count>0){
                    foreach(GameObject go in effectGos){
                        GameObject.Destroy(go);
                    }
                }
                effectGos.Clear();
                // Clearing the action's animator bool lets the caster leave the skill animation.
                Animator fmAnimator = this.mAttacker.GetComponent<Animator>();
                if (fmAnimator != null)
                {
                    fmAnimator.SetBool(ActionUtil.getActionById(_skillModel.action_index), false);
                }
                break;
            case AttackFlowStatus.INTERRUPT:
                if (this.startFxGo != null)
                {
                    GameObject.Destroy(this.startFxGo);
                }
                if(bulletFxGo!=null)
                {
                    GameObject.Destroy(bulletFxGo);
                }

                if(effectGos.Count>0)
                {
                    foreach(GameObject go in effectGos)
                    {
                        GameObject.Destroy(go);
                    }
                }
                effectGos.Clear();
                // INTERRUPT can be reached because the caster is gone, so the animator lookup
                // checks mAttacker first.
                fmAnimator = this.mAttacker != null ? this.mAttacker.GetComponent<Animator>() : null;
                if (fmAnimator != null)
                {
                    fmAnimator.SetBool(ActionUtil.getActionById(_skillModel.action_index), false);
                }
                break;
        }
    }

    public override void update()
    {
        // switchStatus never resets _sumElapseTime, so it bounds the whole flow at 10 seconds.
        _sumElapseTime+= Time.deltaTime ;
        if (this.mAttackee == null || this.mAttacker == null || _sumElapseTime>10)
        {
            this.switchStatus(AttackFlowStatus.INTERRUPT);
            return;
        }

        switch (this.mFlowStatus)
        {

            case AttackFlowStatus.CAST_SKILL:
                Animator fmAnimator = this.mAttacker.GetComponent<Animator>();
                AnimatorStateInfo info = fmAnimator.GetCurrentAnimatorStateInfo(0);
                // The projectile launches only while normalizedTime lies in [delay, delay + 0.15);
                // e.g. with delay 0.4 the switch happens on a frame between 0.4 and 0.55 of the
                // clip. _elapseTime counts up while waiting.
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
                if (_tmpTargetGo == null)
                {
                    this.switchStatus(AttackFlowStatus.FINISH);
                    return;
                }
                // Distance is measured on the ground plane using x and z only, so the projectile's
                // half-unit height does not count; anything within 0.4 units is a hit.
                float dis = Vector2.Distance(new Vector2(_tmpTargetGo.transform.position.x, _tmpTargetGo.transform.position.z), new Vector2(bulletFxGo.transform.position.x, bulletFxGo.transform.position.z));
                if (dis < 0.4f)
                {
                    if(_skillModel.hit_fx.Length>0){
                        GameObject hitFx=GameObject.Instantiate(Resources.Load(_skillModel.hit_fx),_tmpTargetGo.transform.position+new Vector3(0,0.5f,0),Quaternion.identity)as GameObject;
                        effectGos.Add(hitFx);
                    }
                    VoStatusControll vo = _tmpTargetGo.GetComponent<VoStatusControll>();


                        OrcHurtRet ret = BattleFormula.attack(mAttacker.GetComponent<VoStatusControll>(), vo, _skillModel, _skillLevel);
                        if (vo != null && vo.myHp > 0)
                        {
                            // _effectCount is always below hurtRates.Count here, because the check
                            // at the end of this case ends the flow as soon as the count is
                            // reached.
                            float damage = ret.damage*hurtRates[_effectCount];
                            vo.decreaseHp((int) damage, mAttacker, ret.crit);
                            OrcSkillManager.beatBack(_tmpTargetGo, mAttacker);

                            if (damage > 0)
                            {
                                float bloodGet = BattleFormula.bloodGet(mAttacker.GetComponent<VoStatusControll>(), damage);
                                mAttacker.GetComponent<VoStatusControll>().addHp((int)bloodGet);
                            }
                        }

                    // The hop counts even when the target had no live status, so the hit still
                    // uses up a multiplier.
                    _effectCount++;
                    Debug.Log("leap,count="+_effectCount);


                    // Only the target just hit is removed from the candidates, so the projectile
                    // may bounce back to a unit it hit earlier: with units A and B it can go A, B,
                    // A.
                    List<GameObject> inGoList = OrcFindTargetManager.searchTargets(_skillModel.target_type, mAttackee, mAttacker, _targetRace);
                    inGoList.Remove(_tmpTargetGo);
                    if (inGoList.Count > 0)
                    {
                        // UnityEngine.Random.Range with ints excludes the upper bound, so idx is
                        // always a valid index.
                        int idx = Random.Range(0, inGoList.Count);
                        _tmpTargetGo =inGoList[idx];
                    }
                    else
                    {
                        this.switchStatus(AttackFlowStatus.FINISH);
                    }
                }
                else
                {
                    // The projectile moves toward a point half a unit above the current target at
                    // bullet_speed units per second, without overshooting it.
                    bulletFxGo.transform.position = Vector3.MoveTowards(bulletFxGo.transform.position, _tmpTargetGo.transform.position + new Vector3(0, 0.5f, 0), Time.deltaTime * _skillModel.bullet_speed);
                }
                // Reaching the hop limit ends the flow; FINISH may already have been entered above
                // when no other target was found.
                if (_effectCount >= hurtRates.Count)
                {
                    this.switchStatus(AttackFlowStatus.FINISH);
                }

                break;

            default:
                break;
        }
    }

}
