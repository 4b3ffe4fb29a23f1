/*
 * Launches an effect from a bone of the caster toward its first search target along a low arc.
 * Init places this object at the chosen bone, or at the avatar root, and attaches the effect. It
 * builds a three-point path whose ends sit at height 1 and whose middle point lies lower, at a
 * random 0.5 to 0.7, so the path dips. iTween moves it over Parameter_B seconds, and OnGround
 * removes the script only when parameter_C is non-zero.
 */
using UnityEngine;

public class PopShootHit : ScriptBase
{

	private Vector3 groundPos;
	private Vector3[] vect3;
	private float move_time = 0.7f;
	private FxModel fxModel=new FxModel();
	private AvatarBase _avatar;
	private bool isStart=true;
	private string RunCompleteFun="OnGround";
	private bool isLast=false;
	public PopShootHit(){}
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
			// isStart makes placement and effect attachment happen only on the first Init, since
			// the manager hands back the same instance for the same ids.
			if(isStart){
				isStart=false;
				BoneType _boneType=(BoneType)scriptModel.parameter_D;
				Transform _tranAvatar=BoneCore.Instance.GetTran(_boneType,_avatar.tran);
				if(_tranAvatar!=null){
					transform.position=_tranAvatar.position;
				}else{
					transform.position=_avatar.tran.position;
				}
				fxModel.id = Mathf.FloorToInt(scriptModel.parameter_A);
				fxModel.removeTime=1000;
				FXBase fBase= FXmanager.Instance.Play(fxModel,Vector3.one*1000);
				if(fBase!=null){
					fBase.tran.parent=transform;
					fBase.tran.localPosition=Vector3.zero;
				}
			}
			int length = 3;
			vect3 = new Vector3[length];
			vect3 [0] = transform.position;
			AvatarBase _avatarSearch=PlayerCore.Instance.Find(_avatar.SearchList[0]);
			if(_avatarSearch!=null){
				vect3[2]=_avatarSearch.tran.position;
			}else{
				// Without a live target, the end point is twice the start vector.
				vect3 [2] =vect3[0]*2;
			}
			vect3[0].y=1f;
			vect3[2].y=1f;
			vect3 [1] = (vect3 [0] + vect3 [2]) / 2;
			vect3 [1].y = Random.Range (0.5f, 0.7f);
			Run();
		} else {
			Remove();
		}
	}

	public void Run ()
	{
		iTween.MoveTo(gameObject, iTween.Hash("path", vect3, "time", move_time, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear, "oncomplete", RunCompleteFun));
	}

	public void OnGround ()
	{
		// When parameter_C is zero, the script stays registered after landing.
		if (isLast) {
			Remove ();
		}
	}
}
