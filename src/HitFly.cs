/*
 * Knocks a hero back along the camera's forward axis in an arc, then returns it to fighting. Init
 * freezes the avatar, flips the push when the side test against the opponent is true, and keeps
 * the landing point within gamewidth of the camera. It then builds a three-point path that iTween
 * follows in move_time seconds. OnGround waits 0.5 seconds, and OnMove restores the fight action
 * unless a control buff holds before destroying this component.
 */
using UnityEngine;
public class HitFly : GameBase
{
	private Vector3 groundPos;
	private Vector3[] vect3;
	private HeroCore flyHero;
	private float move_time = 0.45f;
	private float gamewidth = 4;
	public HitFly(){}
	public void Init (float length, float height, HeroCore _heroCore, HeroCore _opponentHeroCore)
	{
		flyHero = _heroCore;
		if(flyHero.isDead) {
			return;
		}
		if(flyHero.avatar!=null) {
			flyHero.avatar.DoAction(ACTION_NAME.ON_FROZEN);
			vect3 = new Vector3[3];
			vect3[0] = flyHero.avatar.tran.position;
			bool direction=true;
			if(ECMathf.FrontBackForOneVector(CameraObject.Instance.tran.forward.normalized,flyHero.avatar.tran.position,_opponentHeroCore.avatar.tran.position)){
				length*=-1;
				direction=false;
			}
			Vector3 endPos = CameraObject.Instance.tran.forward.normalized*length+vect3[0];
			float distance=Vector3.Distance(endPos,CameraObject.Instance.tran.position);
			// If the landing point is more than gamewidth from the camera, it is shifted back
			// along the push axis by the excess; if that puts it behind the start, the hero lands
			// where it stands.
			if(distance>gamewidth){
				if(direction){
					endPos-=CameraObject.Instance.tran.forward.normalized*(distance-gamewidth);
				}else{
					endPos+=CameraObject.Instance.tran.forward.normalized*(distance-gamewidth);
				}
				bool isfrontback=ECMathf.FrontBackForOneVector(CameraObject.Instance.tran.forward,flyHero.avatar.tran.position,endPos);
				if((isfrontback&&!direction)||(!isfrontback&&direction)){
					endPos=flyHero.avatar.tran.position;
				}
			}
			vect3[2] = endPos;
			vect3[2].y = vect3[0].y;
			// The midpoint, raised by height, is the apex, and the end takes the start's height.
			vect3[1] = (vect3[0] + vect3[2]) / 2;
			vect3[1].y += height;
			Run();
		}
		else {
			OnGround();
		}
	}
	public void Run ()
	{
		iTween.MoveTo(gameObject, iTween.Hash("path", vect3, "time", move_time, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear, "oncomplete", "OnGround"));
	}
	public void OnGround ()
	{
		if(flyHero.avatar != null) {
			if (!flyHero.isDead)
			{
				TimerAction.Instance.DoAction(0.5f,OnMove);
			}
			else {
				flyHero.OnDead();
			}
		}
	}
	public void OnMove()
	{
		if(flyHero.avatar != null && !flyHero.avatar.isDead && !BuffManager.Instance.GetControlBuff(flyHero.id)) {
			flyHero.avatar.DoAction(ACTION_NAME.ON_FIGHT);
		}
		// Destroys only this component, not its game object.
		Destroy(this);
	}
}
