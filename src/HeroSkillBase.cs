/*
 * Holds what every hero skill shares: the cooldown timers, the owner GameObject in qo, the cast
 * target and the fields through which a cast reports its end (isFinish, nextState, nextTarget).
 * Subclasses override enter, updateCasting, exit and the cast conditions, and enter restarts the
 * cooldown scaled by the owner's skill cooldown rate. updateBase runs per frame to drain the
 * cooldown and, for skills shown in the UI, refresh the button's hp and sp bars, which must first
 * be bound through setSkillUiParent.
 */
using UnityEngine;

public abstract class HeroSkillBase {
	protected float cdTime;
	/// <summary>
	/// Unscaled cooldown from the model; resetCdTime always starts from this value, so the owner's
	/// rate is never applied twice.
	/// </summary>
	protected float initCdMaxTime;
	/// <summary>
	/// Seconds left; updateBase only subtracts while it is positive, so it can end a little below
	/// zero, and addCdTime, setCdTime and resetCommonCd write it directly.
	/// </summary>
	protected float cdLeftTime;
	private UISlider hpBarSprite;
	private UISlider spBarSprite;
	private UIButton skillBtn;
	private GameObject _daSkillFx;
	protected GameObject qo;
	public static int SKILL_RUSH = 1;	//冲锋skillId
	public static int SKILL_ADD_HP = 2;	//加血skillId
	public static int SKILL_ATTACK2 = 3;	//三连斩
	public static int SKILL_BEAT_BACK = 4;	//震击击飞
	public static int SKILL_MULTI_ARROW = 6;	//多重箭
	public static int SKILL_SHAKE_GROUND = 7;	//地裂撞击
	public static int SKILL_SECTOR_ARROW = 8;	//散射箭
	public static int SKILL_GO_AND_BACK_BLADE = 9;	//来回刀
	public OrcSkillModel skillModel { get; set; }
	public GameObject _targetGo { get; set; }
	public bool isFinish { get; set; }    //是否已经放完
	public VO_STATE nextState { get; set; }    //放完之后的下一个状态
	public GameObject nextTarget { get; set; }    //目标
	public int _skillLevel { get; set; }    //技能等级
	public HeroSkillBase(GameObject pMyGo, OrcSkillModel pSkillModel) {
		skillModel = pSkillModel;
		initCdMaxTime = pSkillModel.cd_time;
		cdTime = initCdMaxTime;
		cdLeftTime = cdTime;
		qo = pMyGo;
	}

	/// <summary>
	/// Finds the widgets by child path under the given button; until this runs they stay null,
	/// which disableSkillButton and resetDa check for.
	/// </summary>
	public void setSkillUiParent(GameObject skillUiBtnParent) {
		skillBtn = skillUiBtnParent.GetComponent<UIButton>();
		_daSkillFx = skillUiBtnParent.transform.FindChild("big_ready_tip").gameObject;
		hpBarSprite = skillUiBtnParent.transform.FindChild("hpBar/HpValue").gameObject.GetComponent<UISlider>();
		spBarSprite = skillUiBtnParent.transform.FindChild("spBar/HpValue").gameObject.GetComponent<UISlider>();
	}
	public float getCdLeftTime() {
		return cdLeftTime;
	}
    /// <summary>
    /// Bars refresh only every eighth frame. Example: myHp 300 of maxHp 1200 sets the hp bar to
    /// 0.25, and mySp 1500 clamps the sp bar to 1.
    /// </summary>
    public virtual void updateBase() {
		if (cdLeftTime > 0) {
			cdLeftTime -= Time.deltaTime;
		}
		//玩家的对象
		if(skillModel.ui_show == 1 && Time.frameCount % 8 == 0){
			VoStatusControll vo = qo.GetComponent<VoStatusControll>();
			int maxHp = vo.getMaxHp();
			if(vo.raceType == BattleUtils.RACE_PLAYER && vo.myHp > 0){
				hpBarSprite.value = Mathf.Clamp(vo.myHp*1f/maxHp, 0, 1);
				spBarSprite.value = Mathf.Clamp(vo.mySp*1f/1000, 0, 1);
				// An sp of 1000 fills the bar; the ready effect is switched on here and switched
				// off only by resetDa or disableSkillButton.
				if(vo.mySp >= 1000 && !_daSkillFx.activeSelf){
					_daSkillFx.SetActive(true);
				}
			}
		}
    }
	public virtual void updateCasting() {
    }
	public void disableSkillButton(){
		if(skillBtn != null){
			skillBtn.isEnabled = false;
			_daSkillFx.SetActive(false);
		}
		if(hpBarSprite != null){
			hpBarSprite.value=0;
		}
		if(spBarSprite != null){
			spBarSprite.value=0;
		}
	}
	public void resetDa(){
		if(_daSkillFx != null){
			_daSkillFx.SetActive(false);
		}
	}
	/// <summary>
	/// Sets the length and the remaining time together, with no rate scaling, unlike resetCdTime.
	/// </summary>
	public void resetCommonCd(float pCdTime){
		cdTime = pCdTime;
		cdLeftTime = pCdTime;
	}
	virtual public bool castCondition() {
		return true;
	}
	virtual public bool castCondition(GameObject pTarget) {
		return true;
	}
	virtual public bool enter() {
		isFinish = false;
		resetCdTime();
		return true;
	}
	virtual public void setTargetObject(GameObject pTarget) {
        _targetGo = pTarget;
    }
	virtual public void exit() {

	}
	/// <summary>
	/// For UI-shown skills readiness depends only on the owner's sp reaching 1000, not on
	/// cdLeftTime; other skills report true.
	/// </summary>
	virtual public bool cdCondition() {
		bool isCommonCd = true;
		if(skillModel.ui_show == 1){
			VoStatusControll vo = qo.GetComponent<VoStatusControll>();
			isCommonCd = vo.mySp >= 1000;
		}
		return isCommonCd;
	}
	
	public void addCdTime(float addTime) {
		cdLeftTime += addTime;
	}
	
	/// <summary>
	/// Example: cd_time 10 with a skill cd rate of 0.8 restarts at 8 seconds; with no owner or no
	/// VoStatusControll the unscaled 10 is used.
	/// </summary>
	protected void resetCdTime() {
		cdTime = initCdMaxTime;
		if(qo!=null && qo.GetComponent<VoStatusControll>() != null){
			VoStatusControll vo = qo.GetComponent<VoStatusControll>();
			cdTime *= vo.getSkillCdRate();
		}
		cdLeftTime = cdTime;
	}
	
	public void setCdTime(float newTime) {
		cdLeftTime = newTime;
	}
}
