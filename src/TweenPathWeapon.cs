/*
 * Flies a weapon from its own transform to a target along a curved path taken from a named
 * template in the scene's DebugTweenPath. Init derives the flight time from distance and calls
 * Execute. Execute, through SetCurve and ConvertKeyframeToAnimationCurve, rescales the template
 * keys into two curves in the screen space of a helper camera set beside the flight line: one maps
 * elapsed seconds to screen x, the other maps screen x to screen y. Update samples both curves
 * each frame and converts the point back to world space. When time runs out it snaps to the end,
 * and BeHit applies damage, buff, effect and sound.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TweenPathWeapon : WeaponBase
{	
	public TweenPathInspectorData tweenPathInspectorDatas;

	public Transform transform_Origin;
	public Transform transform_Target;
	private Vector3  tagetOffsePosition;

	private float templateXTotalLength2D;
	private Vector3 targetStartPosition2D;
	private Vector3 targetEndPosition2D;
	private float targetXTotalLength2D;

	private float firstKeyframeTime;
	private float firstKeyframeValue;

	private float proportion;
	public float targetAnimationCurveDisplacementTime = 1f;

	private float direction = 1;
	private Camera camera_TweenPath2DPlane;
	/// <summary>
	/// Created from a Resources prefab on first access and cached. Remove destroys it together with
	/// the weapon.
	/// </summary>
	public Camera Camera_TweenPath2DPlane {
		get {
			if(camera_TweenPath2DPlane == null){
				GameObject go = Instantiate(Resources.Load("Tools/Prefabs/Prefab_TweenPath2DPlane")) as GameObject;
				camera_TweenPath2DPlane = go.GetComponent<Camera>();
			}
			return camera_TweenPath2DPlane;
		}
	}

	List<Vector3> vector3List = new List<Vector3>();

	private bool isShow;//是否要移动
	private float currentTime;
	private Action tweenPathOnFinishEvent;

	public override void Init (WeaponData weaponData)
	{
		base.Init (weaponData);
		if (targetAvatar != null) {
			float len = Vector3.Distance (tran.position, targetAvatar.tran.position);
			// shootModel.time acts as a speed: a target 10 units away with a value of 5 gives a 2
			// second flight. That time also becomes the displacement curve's length.
			move_time = len / weaponData.shootModel.time;
			transform_Origin = tran;
			transform_Target = targetAvatar.tran;
			// Aims at a point raised by the target's height rather than at its pivot.
			tagetOffsePosition = new Vector3(0,targetAvatar.height,0);
			targetAnimationCurveDisplacementTime = move_time;
			tweenPathOnFinishEvent = tweenPathOnFinishEvent;

			tweenPathInspectorDatas = new TweenPathInspectorData();
			tweenPathInspectorDatas.templateName = "Default";
			tweenPathInspectorDatas.animationCurve_Path = new AnimationCurve();
			tweenPathInspectorDatas.animationCurve_Displacement = new AnimationCurve();
			Execute();
		}
	}

	private void Execute()
	{
		SetCurve();
		currentTime = 0;
		isShow = true;
		vector3List.Clear();
	}

	private void SetCurve()
	{
		// Needs a DebugTweenPath in the scene. Element 0 of the returned arrays is the path
		// template (x to y), and element 1 is the displacement template (time to x).
		DebugTweenPath debugTweenPath = GameObject.FindObjectOfType<DebugTweenPath>();
		tweenPathInspectorDatas.templateName = debugTweenPath.currentTweenPathTemplateName;
		Keyframe[][] keyframe_PathAndDisplacement = debugTweenPath.GetKeyframeTemplatesByTemplateName(tweenPathInspectorDatas.templateName);

		// Horizontal span of the template path, from its first key time to its last.
		templateXTotalLength2D = Mathf.Abs(keyframe_PathAndDisplacement[0][keyframe_PathAndDisplacement[0].Length-1].time - keyframe_PathAndDisplacement[0][0].time);

		// The camera is placed at the origin, faced at the target, then turned a quarter turn
		// about its vertical axis. This makes the origin-to-target line run across the screen, so
		// screen x measures progress and screen y measures height.
		Camera_TweenPath2DPlane.transform.position = transform_Origin.position;
		Camera_TweenPath2DPlane.transform.LookAt(transform_Target);
		Camera_TweenPath2DPlane.transform.Rotate(0,-90,0);

		targetStartPosition2D =  Camera_TweenPath2DPlane.WorldToScreenPoint(transform_Origin.position);
		targetEndPosition2D = Camera_TweenPath2DPlane.WorldToScreenPoint(transform_Target.position+tagetOffsePosition);
		targetXTotalLength2D = Mathf.Abs(targetEndPosition2D.x - targetStartPosition2D.x);

		// Screen pixels per template unit: a template span of 2 and a screen span of 400 give 200.
		proportion= targetXTotalLength2D / templateXTotalLength2D;
		// When the target projects to the left of the origin, direction is negated so the remapped
		// x values run leftward.
		if (targetEndPosition2D.x < targetStartPosition2D.x) {
			direction = -1 * direction;
		}
		ConvertKeyframeToAnimationCurve(keyframe_PathAndDisplacement);
	}

	private void ConvertKeyframeToAnimationCurve(Keyframe[][] keyframe_PathAndDisplacement)
	{
		// Both curves are emptied first so that repeated Execute calls do not accumulate keys.
		while(tweenPathInspectorDatas.animationCurve_Path.keys.Length > 0)
		{
			tweenPathInspectorDatas.animationCurve_Path.RemoveKey(0);
		}
		while(tweenPathInspectorDatas.animationCurve_Displacement.keys.Length > 0)
		{
			tweenPathInspectorDatas.animationCurve_Displacement.RemoveKey(0);
		}

		firstKeyframeTime = keyframe_PathAndDisplacement[0][0].time;
		firstKeyframeValue = keyframe_PathAndDisplacement[0][0].value;
		// The first path key is pinned to the start point's screen position.
		keyframe_PathAndDisplacement[0][0].time = targetStartPosition2D.x;
		keyframe_PathAndDisplacement[0][0].value = targetStartPosition2D.y;
		tweenPathInspectorDatas.animationCurve_Path.AddKey(keyframe_PathAndDisplacement[0][0]);
		for (var i = 1; i <= keyframe_PathAndDisplacement[0].Length - 2; i++) 
		{
			// Middle keys keep their relative x spacing, stretched to the screen span and offset
			// from the start x. With template times 0, 1 and 2, a start x of 100 and a span of
			// 400, time 1 maps to 300. Heights are scaled by proportion after adding 1.
			keyframe_PathAndDisplacement[0][i].time = direction * ((keyframe_PathAndDisplacement[0][i].time - firstKeyframeTime)/templateXTotalLength2D*targetXTotalLength2D) + targetStartPosition2D.x;
			keyframe_PathAndDisplacement[0][i].value = proportion *(keyframe_PathAndDisplacement[0][i].value+1)+targetStartPosition2D.y;
			tweenPathInspectorDatas.animationCurve_Path.AddKey(keyframe_PathAndDisplacement[0][i]);
		}
		keyframe_PathAndDisplacement[0][keyframe_PathAndDisplacement[0].Length - 1].time = direction * ((keyframe_PathAndDisplacement[0][keyframe_PathAndDisplacement[0].Length - 1].time- firstKeyframeTime)/templateXTotalLength2D*targetXTotalLength2D) + targetStartPosition2D.x;
		// The last key keeps its remapped x but is pinned to the end point's screen height.
		keyframe_PathAndDisplacement[0][keyframe_PathAndDisplacement[0].Length - 1].value = targetEndPosition2D.y;
		tweenPathInspectorDatas.animationCurve_Path.AddKey(keyframe_PathAndDisplacement[0][keyframe_PathAndDisplacement[0].Length - 1]);

		float displacementAnimationCurveKeyTotalLength = keyframe_PathAndDisplacement[1][keyframe_PathAndDisplacement[1].Length-1].time - keyframe_PathAndDisplacement[1][0].time;
		firstKeyframeTime = 0;
		firstKeyframeValue = keyframe_PathAndDisplacement[1][0].value;
		for (var i = 0; i < keyframe_PathAndDisplacement[1].Length; i++) 
		{
			// Key times are divided by the template time span and multiplied by the flight time.
			// Values are measured from the first value and scaled like the path x. For example,
			// keys (0,0) and (1,2) with a template span of 2, a screen span of 400, a start x of
			// 100 and a 2 second flight become (0,100) and (2,500).
			keyframe_PathAndDisplacement[1][i].time = (keyframe_PathAndDisplacement[1][i].time - firstKeyframeTime)/displacementAnimationCurveKeyTotalLength*targetAnimationCurveDisplacementTime;
			keyframe_PathAndDisplacement[1][i].value = direction *((keyframe_PathAndDisplacement[1][i].value - firstKeyframeValue)/templateXTotalLength2D*targetXTotalLength2D) + targetStartPosition2D.x;
			tweenPathInspectorDatas.animationCurve_Displacement.AddKey(keyframe_PathAndDisplacement[1][i]);
		}
	}

	void Update()
	{
		// J logs both curves' keys, and K rebuilds the curves and restarts the flight.
		if(Input.GetKeyUp(KeyCode.J))
		{
			DebugTweenPath.DebugLogTweenPath(tweenPathInspectorDatas.animationCurve_Path.keys);
			DebugTweenPath.DebugLogTweenPath(tweenPathInspectorDatas.animationCurve_Displacement.keys);
		}
		if(Input.GetKeyUp(KeyCode.K))
		{
			Execute();
		}

		if (isShow) {
			currentTime += Time.deltaTime;
			float displacement = tweenPathInspectorDatas.animationCurve_Displacement.Evaluate(currentTime);
			float value = tweenPathInspectorDatas.animationCurve_Path.Evaluate(displacement);
			// Screen x comes from the displacement curve and screen y from the path curve at that
			// x. The start point's screen depth turns them back into a world position.
			Vector3 vector3 = Camera_TweenPath2DPlane.ScreenToWorldPoint(new Vector3(displacement,value,targetStartPosition2D.z));
			Debug.Log("x:"+displacement+"---y:"+value+"---vector3:"+vector3);
			// Each point reached while time remains is recorded for the debug trail drawn below.
			if (currentTime <= tweenPathInspectorDatas.animationCurve_Displacement[tweenPathInspectorDatas.animationCurve_Displacement.length - 1].time)
			{
				transform_Origin.transform.LookAt(vector3);
				transform_Origin.position = vector3;
				vector3List.Add (transform_Origin.position);
			}
			else 
			{
				// Past the last key, the weapon is snapped to the curve's final x before
				// finishing, so a long frame cannot leave it short of the end.
				displacement = tweenPathInspectorDatas.animationCurve_Displacement.keys[tweenPathInspectorDatas.animationCurve_Displacement.keys.Length - 1].value;
				value = tweenPathInspectorDatas.animationCurve_Path.Evaluate(displacement);
				vector3 = Camera_TweenPath2DPlane.ScreenToWorldPoint(new Vector3(displacement,value,targetStartPosition2D.z));
				Debug.Log("OnFinish---x:"+displacement+"---y:"+value+"---vector3:"+vector3);
				transform_Origin.transform.LookAt(vector3);
				transform_Origin.position = vector3;
				TweenPathOnFinishHandler();
			}
		} 

		// Draws the recorded trail as connected debug lines every frame.
		for (int i = 0; i < vector3List.Count - 1; i++) {
			Debug.DrawLine (vector3List [i], vector3List [i + 1]);
		}
	}
	
	private void TweenPathOnFinishHandler()
	{
		isShow = false;
		// The callback runs before BeHit.
		if(tweenPathOnFinishEvent != null)
		{
			tweenPathOnFinishEvent();
		}
		BeHit ();
	}

	public void BeHit()
	{
		// Unity defers Destroy until after the current frame, so the rest of this method still
		// runs with tran and weaponData intact.
		Remove ();
		if (targetAvatar != null) {
			Singleton<FXmanager>.Instance.Play (weaponData.shootModel.detectModel.fxModel, targetAvatar.tran);
			HeroCore tmp = Singleton<PlayerCore>.Instance.FindHero (weaponData.shootModel.Shootid);
			HeroCore target = Singleton<PlayerCore>.Instance.FindHero (targetAvatar.id);
			// Damage applies only when the hero found by Shootid still has an avatar within 2
			// units of where the weapon ended. The damage data's detect model is then replaced
			// with an empty one. A nonzero buffId sends the buff through the skill mediator to the
			// hero found by the target's id.
			if (tmp != null && tmp.avatar != null && ECMathf.Distance (tmp.avatar.tran, tran) < 2) {
				tmp.ChangeAttribute (weaponData.damageData);
				weaponData.damageData.detectModel = new DetectModel (string.Empty);
				if (weaponData.damageData.buffModel.buffId != 0) {
					BuffMediator bufferMediator = (BuffMediator)Singleton<SkillMediator>.Instance.GetMediator (SkillEventType.SBuff);
					bufferMediator.DoAction (weaponData.damageData, target);
				}
				SoundManager.Instance.Play (weaponData.shootModel.detectModel.soundId);
			}
		}
	}
	override public void Remove(){
		// The helper camera is a separate object, so it is destroyed explicitly before the base
		// removal.
		Destroy(Camera_TweenPath2DPlane.gameObject);
		base.Remove();
	}
}
