/*
 * Teleports the caster beside its first search target, holds it there for backTime seconds, then
 * teleports it back. The effect plays at each departure and arrival point. Init reads the effect
 * id, the side and the hold time from the script model and records the original pose. Update
 * counts down and calls BackPos before Remove.
 */
using UnityEngine;

public class JumpComeback : ScriptBase {

	private int avatarid;


	private bool isStart=false;
	private Transform tranJump;
	public Vector3 original_Pos;
	public Vector3 original_Angle;
	public Vector3 target_pos;
	public Vector3 target_Angle;
	private float backTime=1;
	/// <summary>
	/// fx 
	/// </summary>
	public FxModel fxModel=new FxModel();
	public int direction;

	public override void Init(ScriptModel scriptModel){
		base.Init(scriptModel);
		avatarid = scriptModel.avatarId;
		fxModel.id = Mathf.FloorToInt(scriptModel.parameter_A);
		fxModel.removeTime=1.7f;
		direction=Mathf.FloorToInt(scriptModel.Parameter_B);
		// Any value other than -1 becomes 1, so direction is only ever 1 or -1.
		if(direction!=-1){
			direction=1;
		}
		backTime=scriptModel.parameter_C;
		// A non-positive hold time falls back to 1 second.
		if(backTime<=0){
			backTime=1;
		}
		AvatarBase _avatar=PlayerCore.Instance.Find(scriptModel.avatarId);
		AvatarBase _avatarSearch=null;
		if(_avatar!=null && _avatar.SearchList.Count>0){
			_avatarSearch=PlayerCore.Instance.Find(_avatar.SearchList[0]);
		}
		if(_avatar!=null && _avatarSearch!=null){
			tranJump=_avatar.tran;
			original_Pos=tranJump.position;
			original_Angle=tranJump.eulerAngles;
			target_pos=_avatarSearch.tran.position;
			// Offsets along the caster-to-target line by the target's agent radius times its x
			// scale. With direction 1 the point lies past the target and with -1 on the caster's
			// side; radius 0.5 and scale 2 give one unit.
			target_pos=(target_pos-original_Pos).normalized*_avatarSearch.navmeshAgent.radius*_avatarSearch.tran.localScale.x*direction+target_pos;
			// With direction -1, target_Angle keeps whatever value it already holds.
			if(direction==1){
				target_Angle =_avatarSearch.tran.eulerAngles;
			}
			Singleton<FXmanager>.Instance.Play(fxModel, tranJump.position);
			tranJump.transform.position = target_pos;
			tranJump.transform.eulerAngles = target_Angle;
			Singleton<FXmanager>.Instance.Play(fxModel, tranJump.position);
			isStart=true;
		}else{
			Remove();
		}
	}
	void Update () {
		if(isStart){
			backTime-=Time.deltaTime;
			if(backTime<=0){
				BackPos();
				Remove();
			}
		}
	}

	public void BackPos(){
		if(tranJump!=null){
			Singleton<FXmanager>.Instance.Play(fxModel, tranJump.position);
			tranJump.position=original_Pos;
			tranJump.eulerAngles=original_Angle;
			Singleton<FXmanager>.Instance.Play(fxModel, tranJump.position);
		}
	}
		
}
