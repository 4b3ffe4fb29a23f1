/*
 * Adds damage ticks to a stun. Every half second while the effect exists, it deals a fixed share
 * of the earlier hit and knocks the unit back, as long as it still has HP.
 */
using UnityEngine;

public class LiveStateYunHurt: LiveStateYun {
	
	private int preDamage;
	private int hurtCount;
	
	public LiveStateYunHurt(GameObject myHero, GameObject attacker, float yunTime, string yunFx, int pPreDamage): base(myHero, attacker, yunTime, yunFx, false) {
		// The tick damage is the earlier damage divided by 2.5 and truncated, for example 100
		// becomes 40.
		preDamage = (int)(pPreDamage/2.5f);
		hurtCount = 1;
	}
	
	public override void update(float dt) {
		base.update(dt);
		if(_yunObj == null) {
			return;
		}
		// hurtCount starts at 1, so ticks land at 0.5, 1.0, 1.5 seconds and so on, with at most
		// one tick per frame.
		if(_yunTime >= 0.5f*hurtCount) {
			hurtCount++;
			VoStatusControll statusControll = _gameObject.GetComponent<VoStatusControll>();
			if(statusControll!=null&&statusControll.myHp>0) {
				statusControll.decreaseHp(preDamage, _attacker, false);
				OrcSkillManager.beatBack(_gameObject, _attacker);
			}
		}
		
	}
}
