/*
 * A buff that rescales animation from the cooldown rate: each `LongBuffBase` holds a GameObject.
 * `LongBuffSpeed.update` sets that object's Animator speed on its first call after construction or
 * `setSpeedUpRate`, then does nothing until reset.
 */
using UnityEngine;

/// <summary>
/// 长BUFF基类
/// </summary>
public class LongBuffBase {	
	public LongBuffBase(GameObject pMyObj){
		_myObj = pMyObj;
	}
	
	protected GameObject _myObj{
		get; set;
	}
	
	public virtual void update(){

	}
}
//long buff实现
public class LongBuffSpeed:LongBuffBase{
	public LongBuffSpeed(GameObject pMyObj):base(pMyObj){
		isSpeedInit = false;
	}
	
	//变速组件
	public float getSpeedUpRate(){
		return speedUpRate;
	}
	
	public void setSpeedUpRate(float pSpeedUpRate){
		speedUpRate = pSpeedUpRate;
		isSpeedInit = false;
	}
	//加速比例
	private float speedUpRate;//目前冷却速度比
	
	private bool isSpeedInit;
	public override void update(){
		if(isSpeedInit==false){
			float cdRate = _myObj.GetComponent<VoStatusControll>().getSkillCdRate();
			// Reciprocal of the cooldown rate, so a rate of 0.5 plays animations at double speed.
			_myObj.GetComponent<Animator>().speed = 1/cdRate;	
			isSpeedInit = true;
		}
	}
}
