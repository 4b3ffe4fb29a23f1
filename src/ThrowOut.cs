/*
 * Throws the caster from its first search target's position toward the second target, or back to
 * the same spot if there is none, along an arc raised by Parameter_B. Init freezes the caster and
 * parents it to this object, so moving this object carries it. Init builds the path but does not
 * start it; Run starts the iTween move. OnGround sets the first target back to fighting when it is
 * alive, then removes the script.
 */
using UnityEngine;
public class ThrowOut : ScriptBase
{
	private Vector3 groundPos;
	private Vector3[] vect3;
	private float move_time = 0.7f;
	private HeroCore flyHero;
	private AvatarBase throwOutAvatar;
	private float gamewidth = 4;
	public  ThrowOut(){}
	public override void Init(ScriptModel scriptModel){
		base.Init(scriptModel);
		avatarid = scriptModel.avatarId;
		move_time = scriptModel.parameter_A;
		AvatarBase _avatar=PlayerCore.Instance.Find(scriptModel.avatarId);
		if(_avatar!=null){
			vect3 = new Vector3[3];
			if(_avatar.SearchList.Count>0){
				throwOutAvatar=PlayerCore.Instance.Find(_avatar.SearchList[0]);
				AvatarBase _avatar2=null;
				if(_avatar.SearchList.Count>1){
					_avatar2=PlayerCore.Instance.Find(_avatar.SearchList[1]);
				}
				if(throwOutAvatar!=null){
					vect3[0] = throwOutAvatar.tran.position;
					this.transform.position=vect3[0];
					_avatar.OnFrozen();
					// Parenting makes the caster follow this object along the path.
					_avatar.tran.parent=this.transform;
					if(_avatar2!=null){
						vect3[2] = _avatar2.tran.position;
					}else{
						vect3[2]=throwOutAvatar.tran.position;
					}
					vect3[1] = (vect3[0] + vect3[2]) / 2;
					vect3[1].y += scriptModel.Parameter_B;
					return;
				}
			}
		}
		// Reached only when the caster, its search list or the first target is missing.
		Remove();
	}
	public void Run()
	{
		iTween.MoveTo(gameObject, iTween.Hash("path", vect3, "time", move_time, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear, "oncomplete", "OnGround"));
	}
	//摔到地面
	public void OnGround()
	{
		if(throwOutAvatar != null && !throwOutAvatar.isDead){
			if(BuffManager.Instance.IsExsitBuff(throwOutAvatar.id, BuffType.Stun)) {
				throwOutAvatar.DoAction(ACTION_NAME.ON_FIGHT);
			}

			else {
				throwOutAvatar.DoAction(ACTION_NAME.ON_FIGHT);
			}
		}
		Remove();
	}
}
