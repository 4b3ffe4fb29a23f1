/*
 * Carries the caster from target to target. Each Init moves the caster, parented to this object,
 * along a low arc past its first search target, and the last call flies it back to where it
 * started. The first call of a run stores originalPoint, starts the fly action, stops opponent
 * search and attaches the effect. Remove unparents the caster, restores its position and fight
 * action, and resets originalPoint.
 */
using UnityEngine;

public class TourbillionHit : ScriptBase
{

	private Vector3 groundPos;
	private Vector3[] vect3;
	private float move_time = 0.7f;
	private FxModel fxModel=new FxModel();
	private AvatarBase _avatar;
	private bool isLast=false;
	private string RunCompleteFun="OnGround";
	public TourbillionHit(){}
	public override void Init (ScriptModel scriptModel)
	{
		base.Init(scriptModel);
		avatarid = scriptModel.avatarId;
		move_time = scriptModel.Parameter_B;
		if(scriptModel.parameter_C!=0){
			isLast=true;
		}
		_avatar = PlayerCore.Instance.Find(scriptModel.avatarId);
		if (_avatar != null && _avatar.SearchList.Count>0) {
			// A zero originalPoint marks the first call of a run, and later calls skip this setup.
			if(_avatar.originalPoint==Vector3.zero){
				_avatar.originalPoint=_avatar.tran.position;
				_avatar.DoAction(ACTION_NAME.ON_SKILL_FLY);
				_avatar.isNoSearchOpponent=true;
				fxModel.id = Mathf.FloorToInt(scriptModel.parameter_A);
				fxModel.removeTime=1000;
				FXBase fBase= FXmanager.Instance.Play(fxModel,Vector3.one*1000);
				if(fBase!=null){
					fBase.tran.parent=transform;
					fBase.tran.localPosition=Vector3.zero;
				}
			}	
			// Unparenting before moving this object keeps the caster's world position, and
			// reparenting lets the tween carry it.
			_avatar.tran.parent=null;
			transform.position=_avatar.tran.position;
			_avatar.tran.parent=transform;
			int length = 3;
			vect3 = new Vector3[length];
			vect3 [0] = _avatar.tran.position;
			AvatarBase _avatarSearch=PlayerCore.Instance.Find(_avatar.SearchList[0]);
			if(_avatarSearch!=null){
				// Overshoots the target by a random 2.3 to 4.7 units along the approach line.
				vect3[2]=(_avatarSearch.tran.position-vect3[0]).normalized*Random.Range(2.3f,4.7f)+_avatarSearch.tran.position;
			}else{
				vect3[2] =vect3[0]*2;
			}
			vect3[0].y=1f;
			vect3[2].y=1f;
			vect3 [1] = (vect3 [0] + vect3 [2]) / 2;
			vect3 [1].y = Random.Range (0.5f, 0.7f);
			_avatar.tran.LookAt(vect3[2]);
			Run();
		} else if(isLast){
			Remove();
		}
	}
	public void Run ()
	{
		iTween.MoveTo(gameObject, iTween.Hash("path", vect3, "time", move_time, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear, "oncomplete", RunCompleteFun));
	}
	public void OnGround ()
	{
		if (isLast) {
			// Changing the callback name makes the return flight end in Remove instead of another
			// OnGround.
			RunCompleteFun="Remove";
			vect3[0] = _avatar.tran.position;
			vect3[2]=_avatar.originalPoint;
			vect3[0].y=1f;
			// The return ends at height 0.
			vect3[2].y=0f;
			vect3[1] = (vect3[0] + vect3[2]) / 2;
			vect3[1].y = Random.Range (0.5f, 1.4f);
			Run();
		}
	}
	public override void Remove ()
	{
		if (_avatar != null)
		{
			_avatar.tran.parent=null;
			_avatar.tran.eulerAngles=Vector3.zero;
			_avatar.tran.position=_avatar.originalPoint;
			_avatar.originalPoint=Vector3.zero;
			_avatar.isNoSearchOpponent=false;
			_avatar.DoAction(ACTION_NAME.ON_FIGHT);
		}
		base.Remove();
	}
}
