/*
 * Fades a summoner model in and out by changing the alpha of its skinned-mesh materials, and
 * drives its Animator through the Start, Standby and Call phases. OnEnable records each renderer's
 * shared material color and sets alpha to 0. Play(Start) runs an iTween value tween that calls
 * TweenAlphaValue by name each update and ActionStartComplete at the end, which sets
 * IsInitedComplete and raises OnStartCompleteHandler. The other public Action and ShowCallEffect
 * methods are not called in this file; each only forwards to its handler when one is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class SummonerAnimator: MonoBehaviour {
	public Callback<SummonerAnimatorType> OnCallCompleteHandler;
	public Callback<SummonerAnimatorType> OnStandbyCompleteHandler;
	public Callback<SummonerAnimatorType> OnStartCompleteHandler;
	public System.Action OnShowCallEffect;

	public Animator animator;
	public List<SkinnedMeshRenderer> skinnedMeshRendererList;

	private bool _isInitedComplete;
	/// <summary>
	/// Index-aligned with skinnedMeshRendererList: TweenAlphaValue writes entry i back to renderer
	/// i, so both lists must keep the same order and length.
	/// </summary>
	private List<Color> _colorList = new List<Color>();
	private float _tweenTime = 1;

	void Awake() {
	}
	
	void OnEnable() {
		_colorList.Clear();
		for (int i = 0; i < skinnedMeshRendererList.Count; i++) {
			// sharedMaterial is the material asset shared by every renderer using it, so the alpha
			// changes below reach all of them.
			_colorList.Add(skinnedMeshRendererList[i].sharedMaterial.color);
		}
		
		_isInitedComplete = false;
		TweenAlphaValue(0);
	}
	
	void Start() {
	}

	void Update() {
	}

	void OnDisable() {
		// Puts alpha back to 1 on disable, keeping the RGB values recorded in OnEnable.
		TweenAlphaValue(1);
	}

	public bool IsInitedComplete {
		get {
			return _isInitedComplete;
		}
	}

	public void SetTweenTime(float tweenTime) {
		_tweenTime = tweenTime;
	}

	public void Play(SummonerAnimatorType summonerAnimatorType) {
		if (summonerAnimatorType == SummonerAnimatorType.Start) {
			_isInitedComplete = false;
			// Passes 0 to 2 into TweenAlphaValue linearly over _tweenTime seconds. iTween finds
			// both callbacks by their string names, so renaming TweenAlphaValue or
			// ActionStartComplete breaks the fade-in without a compile error.
			iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",2f,"time",_tweenTime,"easetype",iTween.EaseType.linear,"onupdate","TweenAlphaValue","onupdatetarget",gameObject,"oncomplete","ActionStartComplete","oncompletetarget",gameObject));
		}else if (summonerAnimatorType == SummonerAnimatorType.Standby) {
			animator.Play("Idle_01");
		}else if (summonerAnimatorType == SummonerAnimatorType.Call) {
			SingletonUnity<AnimatorManager>.Instance.BreakAct(animator,AnimatorType.Attack0_01);
			animator.Play("Attack0_01");
		}
	}

	public void ActionStandbyComplete() {
		if (OnStandbyCompleteHandler != null) {
			OnStandbyCompleteHandler(SummonerAnimatorType.Standby);
		}
	}

	public void ActionCallComplete() {
		if (OnCallCompleteHandler != null) {
			OnCallCompleteHandler(SummonerAnimatorType.Call);
		}
	}

	public void ShowCallEffect() {
		if (OnShowCallEffect != null) {
			OnShowCallEffect();
		}
	}
	
	/// <summary>
	/// Private, but still reachable because iTween invokes it by name as the oncomplete target.
	/// </summary>
	private void ActionStartComplete() {
		_isInitedComplete = true;
		if (OnStartCompleteHandler != null) {
			OnStartCompleteHandler(SummonerAnimatorType.Start);
		}
	}

	private void TweenAlphaValue(float value) {
		for (int i = 0; i < _colorList.Count; i++) {
			Color color = _colorList[i];
			color.a = value;
			skinnedMeshRendererList[i].sharedMaterial.color = color;
		}
	}
}
