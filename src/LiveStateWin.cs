/*
 * Holds a unit in its victory pose. It sets the animator's win flag and, every frame, turns the
 * unit to face against the camera's horizontal forward direction, so it keeps looking toward the
 * camera as the camera moves.
 */
using UnityEngine;
using game.module.battle;

public class LiveStateWin: VisibleObjectState{

	// 可选值，不为死掉做动画则为0
	private float dieCostTime;
	
	private float dieAnimateTime;
	
	public LiveStateWin(GameObject pGo): base(pGo) {
		
	}
	
	public override void enter() {
		// 播放站立动画
		if(_gameObject.animation != null) {
			_gameObject.animation.Stop();
			_gameObject.animation.CrossFade("Idle");
		} else {
			dieCostTime = 0;
		}
		
		Animator animator = _gameObject.GetComponent<Animator>();
		if(animator != null) {
			animator.SetBool(ActionUtil.ACTION_WIN, true);
		}
		
		// Negating only x and z of the camera forward and zeroing y keeps the unit upright while
		// it turns toward the camera.
		_gameObject.transform.forward = new Vector3(-UnityEngine.Camera.main.transform.forward.x, 0, -UnityEngine.Camera.main.transform.forward.z);
		
	}
	
	public override void update(float dt) {
		_gameObject.transform.forward = new Vector3(-UnityEngine.Camera.main.transform.forward.x, 0, -UnityEngine.Camera.main.transform.forward.z);
		
	}
	
	public override void exit() {
	}
	
}
