/*
 * Runs one skill as a state machine driven by update: enter plays the attacker's skill action,
 * CAST_SKILL waits for that action to reach the skill's delay, then BULLET_FLY spawns the skill's
 * move_fx at the target and deals damage while that effect's animation plays. Damage lands in up
 * to four pulses at fixed points of the effect animation. Every seventh frame, units that cross a
 * 5-unit ring around the effect get the skill's after-effect. FINISH and INTERRUPT destroy the
 * spawned effects and clear the ring tracking, and the flow is interrupted if either unit is gone
 * or 10 seconds pass.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FarAttack14 : FarAttackFlow
{

    /// <summary>
    /// Normalized times of the move effect's animation at which each damage pulse fires;
    /// currentEffectCount indexes the next one.
    /// </summary>
    float[] effectNormalTime = {0.2f, 0.4f, 0.6f, 0.8f};
    HashSet<int> doAttackList;
    private int _targetRace;

    private string bullet_name;
    private string animatorName;
    private float hurtReduceRate;

    private GameObject _moveFxGo;

    private bool animatorPlaying;
    /// <summary>
    /// Maps uuid to 1 if the unit was farther than 5 units from the effect at its last check, else
    /// 0.
    /// </summary>
    Dictionary<int,int> playerStatusMap = new Dictionary<int,int>();

    private float startFxDelay;
    private String startFxStr;
    private int currentEffectCount;
    public FarAttack14(GameObject pAttacker, GameObject pAttackee, OrcSkillModel skillModel, int skillLevel)
        : base(pAttacker, pAttackee, skillModel, skillLevel)
	{

	}

	public override void enter()
	{
        Animator animator = mAttacker.GetComponent<Animator>();
        if (animator != null)
        {
            ActionUtil.PlayAction(animator,_skillModel);
        }
		_targetRace = mAttackee.GetComponent<VoStatusControll>().raceType;
		switchStatus(AttackFlowStatus.CAST_SKILL);

        doAttackList = new HashSet<int>();

        // extra_param is "animator state name|damage scale"; the scale is parsed with the
        // invariant culture so '.' is the decimal separator on any locale, and 0.5 halves each
        // pulse's damage. Fewer than two fields throws here.
        String[] strs = _skillModel.extra_param.Split('|');
        animatorName = strs[0];
        hurtReduceRate = float.Parse(strs[1], System.Globalization.CultureInfo.InvariantCulture);

        animatorPlaying = false;
        
	}

	public override void switchStatus(AttackFlowStatus targetStatus)
	{
		this.mFlowStatus = targetStatus;
		this._elapseTime = 0;
		switch(targetStatus)
		{
			case AttackFlowStatus.CAST_SKILL://攻击动作
				// start_fx is "normalized delay|resource path"; when it is empty, startFxStr stays
				// null and no start effect is spawned.
				if(_skillModel.start_fx.Length>0){
					string[] split = _skillModel.start_fx.Split('|');
					startFxDelay = float.Parse(split[0], System.Globalization.CultureInfo.InvariantCulture);
					startFxStr = split[1];
				}
				break;
			
			case AttackFlowStatus.BULLET_FLY:
				// The effect appears at the attackee's position, and every damage and ring check
				// is centred on wherever it is afterwards.
				_moveFxGo = GameObject.Instantiate(Resources.Load(_skillModel.move_fx),mAttackee.transform.position,Quaternion.identity)as GameObject;
                _elapseTime = 0;
				break;
			
			case AttackFlowStatus.TARGET_EXPLOSION:
				break;
			
			case AttackFlowStatus.FINISH:
				if(startFxGo!=null){
					GameObject.Destroy(startFxGo);
				}
                if (explosionGo != null)
                {
                    GameObject.Destroy(explosionGo);
                }
				if(_moveFxGo!=null){
					GameObject.Destroy(_moveFxGo);
				}
                playerStatusMap.Clear();
				break;
			case AttackFlowStatus.INTERRUPT:
				if(startFxGo!=null){
					GameObject.Destroy(startFxGo);
				}
				if(_moveFxGo!=null){
					GameObject.Destroy(_moveFxGo);
				}
                if (explosionGo != null)
                {
                    GameObject.Destroy(explosionGo);
                }
                playerStatusMap.Clear();
				break;
		}

	}

	public override void update()
	{
        _sumElapseTime += Time.deltaTime;
        // switchStatus does not reset _sumElapseTime, so the 10-second cap covers the whole flow
        // rather than one state.
        if (mAttackee == null || mAttacker == null || _sumElapseTime > 10)
        {
			switchStatus(AttackFlowStatus.INTERRUPT);
            return;
        }

		switch(mFlowStatus)
		{
			case AttackFlowStatus.CAST_SKILL:
				//检查是否播放动画完毕
                Animator animator = mAttacker.GetComponent<Animator>();
				AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
                if (startFxStr != null && info.IsName("Base Layer." + ActionUtil.getActionById(_skillModel.action_index)) && info.normalizedTime >= startFxDelay && this.startFxGo == null)
				{
					this.startFxGo = GameObject.Instantiate(Resources.Load(startFxStr), mAttacker.transform.position, Quaternion.identity) as GameObject;
					// skeleton_path is "bone|x|y|z": the start effect is parented to that bone of
					// the attacker at that local offset.
					if(_skillModel.skeleton_path.Length>0)
					{
						String[] strs = _skillModel.skeleton_path.Split('|');
						string boneName = strs[0];
						string x = strs[1];
						string y = strs[2];
						string z = strs[3];
						Transform trans = mAttacker.transform.Find(boneName);
						startFxGo.transform.parent = trans;
						startFxGo.transform.localPosition = new Vector3(float.Parse(x, System.Globalization.CultureInfo.InvariantCulture), float.Parse(y, System.Globalization.CultureInfo.InvariantCulture), float.Parse(z, System.Globalization.CultureInfo.InvariantCulture));
					}

				}

                // The transition only fires while normalizedTime is within [delay, delay + 0.15);
                // with delay 0.3 that is 0.3 up to 0.45. A frame that skips the whole window
                // leaves the flow in CAST_SKILL.
                if (info.IsName("Base Layer." + (ActionUtil.getActionById(_skillModel.action_index))) && info.normalizedTime >= _skillModel.delay && info.normalizedTime < (_skillModel.delay + 0.15f))
				{
                    switchStatus(AttackFlowStatus.BULLET_FLY);
                }
                else
                {
                    _elapseTime += Time.deltaTime;
                }
				break;
			
			case AttackFlowStatus.BULLET_FLY:
                Animator animator2 = mAttacker.GetComponent<Animator>();
                AnimatorStateInfo info2 = animator2.GetCurrentAnimatorStateInfo(0);
                // The start effect is removed once the attacker's skill action is 70% through.
                if (info2.IsName("Base Layer." + ActionUtil.getActionById(_skillModel.action_index)) && info2.normalizedTime >= 0.7f && this.startFxGo != null)
                {
                    GameObject.Destroy(startFxGo);
                }
				animator = _moveFxGo.GetComponent<Animator>();
				info = animator.GetCurrentAnimatorStateInfo(0);

				// animatorPlaying latches on the first frame the effect is in the animatorName
				// state, so FINISH cannot trigger on an earlier state's normalizedTime.
				if(!animatorPlaying && info.IsName("Base Layer."+animatorName)){
					animatorPlaying = true;
				}

				if(info.normalizedTime >= 1.0 && animatorPlaying){
					switchStatus(AttackFlowStatus.FINISH);
				}else{
					// At most one pulse fires per frame: if normalizedTime jumps from 0.3 to 0.65,
					// pulse 0 fires now and pulse 1 on the next frame, since 0.65 is still at
					// least 0.4. These thresholds do not wait for animatorPlaying.
					if(currentEffectCount<effectNormalTime.Length && info.normalizedTime >= effectNormalTime[currentEffectCount]){
                        Debug.Log("hurt,index="+currentEffectCount);
						currentEffectCount++;
						VoStatusControll att = mAttacker.GetComponent<VoStatusControll>();
						Vector3 targetPos = _moveFxGo.transform.position;
						// Targets the other side: raceType 0 hits race 1, and any other value hits
						// race 0.
						int race = att.raceType==0?1:0;
                        List<GameObject> list = OrcFindTargetManager.searchLiveTargets(targetPos, race, 5);
                        foreach (GameObject go in list)
                        {

                            VoStatusControll def = go.GetComponent<VoStatusControll>();
                            OrcHurtRet hurtRet = BattleFormula.attack(att, def, _skillModel, _skillLevel);
                            if (def != null && def.myHp > 0)
                            {
                                def.decreaseHp((int)(hurtRet.damage*hurtReduceRate), mAttacker, hurtRet.crit);
                                OrcSkillManager.beatBack(go, mAttacker);
                            }
						}
					}

                    // Units found within search range 10 are sorted as inside (0) or outside (1) 5
                    // units from the effect. A unit's first check only records it, and
                    // afterSkillFx fires each time it is seen on the other side from its previous
                    // check; for example, 4 units and then 6 units fires once.
                    if (Time.frameCount % 7 == 0)
                    {
                        VoStatusControll att = mAttacker.GetComponent<VoStatusControll>();
                        Vector3 targetPos = _moveFxGo.transform.position;
                        int race = att.raceType == 0 ? 1 : 0;
                        List<GameObject> list = OrcFindTargetManager.searchLiveTargets(targetPos, race, 10);
                        foreach (GameObject go in list)
                        {
                            VoStatusControll _def = go.GetComponent<VoStatusControll>();
                            int uuid = _def.uuid;
                           
                            float dis = Vector3.Distance(go.transform.position, _moveFxGo.transform.position);
                            int range = dis>5?1:0;
                            if (playerStatusMap.ContainsKey(uuid))
                            {
                                int lastRange = playerStatusMap[uuid];
                                if (range != lastRange)
                                {
                                    OrcBuffManager.afterSkillFx(go, mAttacker, _skillModel, _skillLevel);
                                }
                            }
                            playerStatusMap[uuid] = range;
                        }

                    }



				}
				break;
			

		}
	}


	

	public override void exit()
	{
        playerStatusMap.Clear();
	}
}
