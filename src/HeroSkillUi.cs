/*
 * Skill variant whose widgets and owner (_myGo) are handed in through the constructor while the
 * base owner stays null, so resetCdTime in the base never applies a rate. Its updateBase refreshes
 * filled-sprite bars every eighth frame for the owner whatever its race and does not drain
 * cdLeftTime.
 */
using UnityEngine;

public abstract class HeroSkillUi : HeroSkillBase {
	private UISprite hpBarSprite;
	private UISprite spBarSprite;
	private UIButton skillBtn;
	private GameObject _daSkillFx;
	protected GameObject _myGo;
	public HeroSkillUi(UIButton pSkillBtn, GameObject pDaSkillFx, UISprite pHpBar, UISprite pSpBar, GameObject myGo, OrcSkillModel pSkillModel) : base(null, pSkillModel) {
		_daSkillFx = pDaSkillFx;
		_myGo = myGo;
		skillBtn = pSkillBtn;
		hpBarSprite = pHpBar;
		spBarSprite = pSpBar;
	}
	
	public override void updateBase() {
		//玩家的对象
		if(Time.frameCount % 8 == 0){
			VoStatusControll vo = _myGo.GetComponent<VoStatusControll>();
			int maxHp = vo.getMaxHp();
			if(vo.myHp > 0){
				hpBarSprite.fillAmount = Mathf.Clamp(vo.myHp*1f/maxHp, 0, 1);
				spBarSprite.fillAmount = Mathf.Clamp(vo.mySp*1f/1000, 0, 1);
				if(vo.mySp >= 1000 && !_daSkillFx.activeSelf){
					_daSkillFx.SetActive(true);
				}
			}
		}
	}
	public void disableSkill(){
		skillBtn.isEnabled = false;
		_daSkillFx.SetActive(false);
	}
	
	/// <summary>
	/// Readiness depends only on the owner's sp reaching 1000.
	/// </summary>
	override public bool cdCondition() {
		VoStatusControll vo = _myGo.GetComponent<VoStatusControll>();
		return vo.mySp >= 1000;
	}
	public void resetDa(){
		_daSkillFx.SetActive(false);
	}
	/// <summary>
	/// Hides the base method of the same name rather than overriding it, so the declared type of
	/// the reference decides which one runs.
	/// </summary>
	public void resetCommonCd(float pCdTime){
		cdTime = pCdTime;
		cdLeftTime = pCdTime;
	}
}
