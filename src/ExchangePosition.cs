/*
 * Swaps the position and facing of the caster and its first search target, with effects on both.
 * Init finds the two avatars and starts a three-stage timeline that Update runs through the
 * ExchageAction delegate. First comes a swirl wait of waitTime seconds. Then the fly stage swaps
 * the transforms at once while two fly effects lerp toward each other's starting points. Last
 * comes an end wait of endTime seconds before removal. Each stage replaces the delegate, so only
 * one stage runs per frame, and OnEnd clears it so Update stops calling into a removed script.
 */
using UnityEngine;
public class ExchangePosition : ScriptBase
{
	public float flyTime;
	private int avatarid;
	/// <summary>
	/// ping fx
	/// </summary>
	public GameObject objFxSwirl;
	public GameObject objFxSwirlEnemy;
	/// <summary>
	/// fly fx
	/// </summary>
	public GameObject objFxFly;
	public GameObject objFxFlyEnemy;
	/// <summary>
	/// fly fx tran
	/// </summary>
	public Transform tranFly;
	public Transform tranFlyEnemy;
	/// <summary>
	/// player tran
	/// </summary>
	public Transform tranPlayer;
	public Transform tranEnemy;
	/// <summary>
	/// 位置temp
	/// </summary>
	public Vector3 temp_position;
	public Vector3 temp_angle;
	/// <summary>
	/// 等待1.2秒后开始飞行，飞行所做动作。等待1秒后结束飞行技能
	/// </summary>
	private float waitTime = 1.2f;
	public float flySpeed = 5;
	/// <summary>
	/// 交换后的，人物和怪的位置
	/// </summary>
	private Vector3 EndPPos;
	private Vector3 EndEPos;
	public float currentTime = 1.2f;
	public float waitAnimation = 1;
	private float endTime = 1;
	/// <summary>
	/// The current stage's callback; Update invokes it once per frame while it is non-null.
	/// </summary>
	private ActionDelegate ExchageAction;
	public override void Init (ScriptModel scriptModel)
	{
		base.Init (scriptModel);
		avatarid = scriptModel.avatarId;
		// parameter_A sets the lerp rate, and any value at or below 1 is replaced by 10.
		flySpeed = scriptModel.parameter_A;
		if (flySpeed <= 1) {
			flySpeed = 10;
		}
		AvatarBase _avatar=PlayerCore.Instance.Find(scriptModel.avatarId);
		if(_avatar!=null){
			AvatarBase _avatarSearch=null;
			tranFly=objFxFly.transform;
			tranFlyEnemy=objFxFlyEnemy.transform;
			if(_avatar.SearchList.Count>0){
				_avatarSearch=PlayerCore.Instance.Find(_avatar.SearchList[0]);
				if(_avatarSearch!=null){
					tranEnemy=_avatarSearch.tran;
					tranPlayer=_avatar.tran;
				}else{
					OnEnd();
					return;
				}
			}
			OnWait();
		}else{
			OnEnd();
		}
	}
	void OnEnd(){
		ExchageAction=null;
		Remove();
	}
	void OnExchange(){
		OnEnd();
	}
	void ShowSwirl(){
		objFxSwirl.transform.position=tranPlayer.position;
		objFxSwirl.SetActive(true);
		objFxSwirlEnemy.transform.position=tranEnemy.position;
		objFxSwirlEnemy.SetActive(true);
	}
	void OnWait(){
		// Counts down from waitTime, so with the default 1.2 OnFly fires on the first frame after
		// about 1.2 seconds.
		currentTime=waitTime;
		ExchageAction=WaitUpdate;
		ShowSwirl();
	}
	void WaitUpdate(){
		currentTime-=Time.deltaTime;
		if(currentTime<0){
			OnFly();
		}
	}
	void OnFly(){
		objFxFlyEnemy.SetActive(true);
		objFxFly.SetActive(true);
		objFxFly.transform.position=tranPlayer.position;
		objFxFlyEnemy.transform.position=tranEnemy.position;
		// The end points are captured before the swap, so each fly effect travels to where the
		// other avatar stood.
		EndPPos=tranPlayer.position;
		EndEPos=tranEnemy.position;
		ExchageAction=FlyUpdate;
		if(tranEnemy!=null&&tranPlayer!=null){
			// The player's pose is held in the temp fields so it survives being overwritten by the
			// enemy's.
			temp_position=tranPlayer.position;
			temp_angle=tranPlayer.eulerAngles;
			tranPlayer.position=tranEnemy.position;
			tranPlayer.eulerAngles=tranEnemy.eulerAngles;
			tranEnemy.position=temp_position;
			tranEnemy.eulerAngles=temp_angle;
		}
	}
	void FlyUpdate(){
		if(tranEnemy==null||tranPlayer==null){
			OnEnd();
		}else{
			// Lerp with factor deltaTime*flySpeed covers a fixed share of the remaining gap each
			// frame, about 17% at 60 fps with flySpeed 10, so the effect only approaches the
			// target and the 0.1 threshold below ends the stage.
			tranFly.position=Vector3.Lerp(tranFly.position,EndEPos,Time.deltaTime*flySpeed);
			tranFlyEnemy.position=Vector3.Lerp(tranFlyEnemy.position,EndPPos,Time.deltaTime*flySpeed);
			// Only the player-side effect is measured, and both are hidden together because they
			// cross equal distances at the same rate.
			if(Vector3.Distance(tranFly.position,EndEPos)<0.1f){
				objFxFlyEnemy.SetActive(false);
				objFxFly.SetActive(false);
				OnEndWait();
			}
		}
	}
	void OnEndWait(){
		currentTime=endTime;
		ExchageAction=EndWaitUpdate;
	}
	void EndWaitUpdate(){
		currentTime-=Time.deltaTime;
		if(currentTime<0){
			OnExchange();
		}
	}
	void Update(){
		if(ExchageAction!=null){
			ExchageAction();
		}
	}
}
