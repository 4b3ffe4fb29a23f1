/*
 * Base for the buffs. The constructor stores holder, caster, skill data and level, then runs
 * enter, which sets buff_rate, resets the timer and attaches the buff effects. Each frame, update
 * advances the timer and sets isFinish once it passes buff_time scaled by buff_rate; exit destroys
 * the effects. Subclass constructors can read buff_rate because enter has already run by then.
 */
using UnityEngine;
using System.Collections.Generic;
public class OrcBuffBase {
	protected float _elapseTime;
	protected GameObject startFxGo;

	protected Transform bulletTransform;

	protected GameObject longExistFxGo;
	protected OrcSkillModel _skillModel;
	protected float castSkillTime=0.2f;	//施放技能总时间
	/// <summary>
	/// Stays 1 unless enter finds a harmful buff on a hero whose reduce_debuff is above 0. A later
	/// enter without that condition keeps the earlier value.
	/// </summary>
	protected float buff_rate = 1;
	/// <summary>
	/// Collects the effects from every enter call; exit destroys them together.
	/// </summary>
	protected HashSet<GameObject> buffFxObjs;

	public OrcBuffBase(GameObject pMyObj,GameObject pBuffCaster, OrcSkillModel skillModel, int pSkillLevel) {
		_myObj = pMyObj;
        buffCaster = pBuffCaster;
		_skillModel = skillModel;
		isFinish = false;
        _skillLevel = pSkillLevel;
        buffFxObjs = new HashSet<GameObject>();

        enter();
	}

    public GameObject _myObj { get; set ;}

    public GameObject buffCaster { get; set; }

	 

	public AttackFlowStatus mFlowStatus { get; set ;}

	public bool isFinish { get; set ;}

    protected int _skillLevel { get; set; }

	public virtual void enter()
    {
        if (_skillModel.id > 0 && _myObj != null)
        {
            bool isbad = OrcBuffManager.isBadEffect(_skillModel, _skillLevel);
            if (isbad && _myObj.GetComponent<VoStatusControll>().heroBean!=null)
            {
                // 减益抵抗
                int anti_debuff = _myObj.GetComponent<VoStatusControll>().heroBean.reduce_debuff;
                // Example: reduce_debuff 200 gives buff_rate 0.8, which shortens the buff and, in
                // subclasses that use the rate, weakens its value.
                if (anti_debuff >0)
                {
                    buff_rate = (1000f-anti_debuff)/1000f;
                }
            }
        }


		 _elapseTime = 0;

        // buff_fx lists entries separated by '&', each in the form 'path|pos'. pos picks the
        // height on the holder's avatar, and an entry without '|' throws.
        string fx = _skillModel.buff_fx.Trim();
        if (fx.Length > 0)
        {
            string[] arr = fx.Split('&');
            foreach (string path in arr)
            {
                string[] fxArr = path.Split('|');
                int pos = int.Parse(fxArr[1]);
				AvatarBase avatar = _myObj.GetComponent<AvatarBase>();
				float hitPos = OrcSkillManager.getHitPosition(pos,avatar.height);
                GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(fxArr[0]));
                go.transform.parent = _myObj.transform;
                go.transform.localPosition = new Vector3(0, hitPos, 0);
                buffFxObjs.Add(go);
            }
        }
        

	}

    public virtual void update() {
		_elapseTime += Time.deltaTime;
		if (isFinish) {
			return;
		}
		// Example: buff_time 5 with buff_rate 0.8 finishes after 4 seconds.
		if (_elapseTime>_skillModel.buff_time*buff_rate) {
			isFinish = true;
		}
	}

	public virtual void exit() {
		if (startFxGo != null) {
			GameObject.Destroy(startFxGo);
		}
        if (buffFxObjs.Count > 0)
        {
            foreach (GameObject go in buffFxObjs)
            {
                GameObject.Destroy(go);
            }
            buffFxObjs.Clear();

        }

	}


    /// <summary>
    /// Returns 0 when there is no caster.
    /// </summary>
    public virtual int getCasterUuid() {
        int uuid = 0;
        if (buffCaster != null)
        {
            uuid = buffCaster.GetComponent<VoStatusControll>().uuid;
        }
        return uuid;
    }

    public virtual int getBuffType()
    {
        return _skillModel.buff_type;
    }
}
