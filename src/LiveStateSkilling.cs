/*
 * Wraps a HeroSkillBase while it is being cast. enter starts the skill, plays its sound, puts the
 * unit on the ground plane and calls changeSp. update advances the skill each frame until it
 * reports isFinish, then moves to the skill's nextState or back to the previous state. If the
 * skill's enter returned false, the state leaves on its first update without casting.
 */
using UnityEngine;
using game.module.battle;

public class LiveStateSkilling: VisibleObjectState {
	
		
	private HeroSkillBase heroSkill;
	public GameObject _targetObj;
	
	private bool skillCouldCast;
	
	/// <summary>
	/// Looks the skill up in NPCControl.skills by id, and only the rush and sector-arrow skills get
	/// the target passed in here.
	/// </summary>
	public LiveStateSkilling(GameObject pMyObj, GameObject pTargetObj, int pSkillId): base(pMyObj) {
		NPCControl npcControl = _gameObject.GetComponent<NPCControl>();
		heroSkill = npcControl.skills[pSkillId];
		if(pSkillId == HeroSkillBase.SKILL_RUSH) {
			((SkillRush)heroSkill).setTargetObject(pTargetObj);
		} else if(pSkillId == HeroSkillBase.SKILL_SECTOR_ARROW) {
			((SkillSectorArrow)heroSkill).setTargetObject(pTargetObj);
		}
		_targetObj = pTargetObj;
	}
	
	public LiveStateSkilling(GameObject pMyObj, GameObject pTargetObj, HeroSkillBase pHeroSkill): base(pMyObj) {
		_targetObj = pTargetObj;
		heroSkill = pHeroSkill;
		// This constructor hands the target to the skill itself, for any skill type.
		pHeroSkill.setTargetObject(pTargetObj);
	}
	
	public GameObject getAttackee() {
		return _targetObj;
	}
	
	public HeroSkillBase getSkillInfo() {
		return heroSkill;
	}
	
	public override void enter() {
		VoStatusControll controll = _gameObject.GetComponent<VoStatusControll>();
		
		// A false result is kept, and update uses it to leave at once.
		skillCouldCast = heroSkill.enter();
		
		if(heroSkill.skillModel.sound!=null){
		if(heroSkill.skillModel.sound.Length >0)
		{
			// The craft stage plays the sound through SoundManager, and other stages use
			// OrcAudioManager; nothing plays when sound is null or empty.
			if(SingletonUnity<LongExistManager>.Instance.getSceneId()==SchemeManager.STAGE.CRAFT_STAGE){
				SoundManager.Instance.PlayRaw(heroSkill.skillModel.sound);
			}else{
				OrcAudioManager.Instance.PlayRaw(heroSkill.skillModel.sound);
			}}
		}
		
		_gameObject.transform.position = new UnityEngine.Vector3( _gameObject.transform.position.x, 0, _gameObject.transform.position.z );

		controll.changeSp( 
		                  85 );
		
	}
	
	public override void update(float dt) {
		VoStatusControll controll = _gameObject.GetComponent<VoStatusControll>();
		// 特殊设置，防止躺尸期间继续发技能
		if(!skillCouldCast) {
			transferState(controll.voStatePrev);
			return;
		}
		if(heroSkill.isFinish) {
			// VO_STATE.PREVIOUS means return to voStatePrev; any other value is passed on together
			// with the skill's chosen next target.
			if(heroSkill.nextState == VO_STATE.PREVIOUS) {
				transferState(controll.voStatePrev);
			} else {
				transferState(heroSkill.nextState, heroSkill.nextTarget);
			}
			return;
		}
		heroSkill.updateCasting();
	}

	public override void exit() {
		heroSkill.exit();
	}
	
	
}
