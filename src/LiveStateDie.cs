/*
 * Handles a unit's death. enter starts the death animation and sound, counts race-0 deaths, strips
 * every buff this unit caused from living units of races 0 and 1, and spawns its item drops. Each
 * drop is a coroutine that throws a chest model to the ground, then flies a chest icon into the
 * battle panel's counter. update destroys the object once its death animation has finished.
 */
using UnityEngine;
using System.Collections;

public class LiveStateDie : VisibleObjectState
{
	private float dieCostTime;
	private float dieAnimateTime;
	private GameObject coinsEffect;
	private bool animatorPlaying;

	public LiveStateDie(GameObject pGo) : base(pGo)
	{
		
	}
	public override void enter ()
	{
		if(_gameObject.animation != null)
		{
			_gameObject.animation.Stop();
			_gameObject.animation.CrossFade("Dead");
		}
		else
		{
			dieCostTime = 0;
		}
		var animator = _gameObject.GetComponent<Animator>();
		if(animator != null)
		{
			animator.SetBool(ActionUtil.ACTION_DIE, true);
		}
		string sound = _gameObject.GetComponent<VoStatusControll>().heroModel.die_sound;
		if(sound!=null && sound.Length>0)
		{
			OrcAudioManager.Instance.PlayRaw(sound);
		}
		OrcSkillManager.dieEffect(_gameObject.GetComponent<VoStatusControll>().raceType);

		animatorPlaying = false;

		//add count death
		if(_gameObject.GetComponent<VoStatusControll>() != null
		   && _gameObject.GetComponent<VoStatusControll>().raceType == 0)
		{
			SingletonUnity<OrcBattleManager>.Instance.myDeadCount++;
		}
		int selfUUID = _gameObject.GetComponent<VoStatusControll>().uuid;
		//clear buff
		var allies = OrcFindTargetManager.getLivingObjs(0);
		foreach(var target in allies)
		{
			if(target == null 
			   || target.GetComponent<VoStatusControll>().voState is LiveStateDie)
			{
				continue;
			}
			var voStatusControll = target.GetComponent<VoStatusControll>();
			var buffs = voStatusControll.buffSkillList;
			// The loop walks backwards so that RemoveAt does not shift entries that are still to
			// be checked.
			for(int i = buffs.Count - 1; i >= 0; i--)
			{
				if(buffs[i].causer_uuid != selfUUID )
				{
					continue;
				}
				Buff4Skill removeBuff = buffs[i];
				buffs.RemoveAt(i);
				// Removing a type 1 buff resets the Animator speed from the skill cooldown rate;
				// for example, a rate of 0.8 gives a speed of 1.25.
				if(removeBuff.type == 1)
				{
					float playRate = target.GetComponent<VoStatusControll>().getSkillCdRate();
					target.GetComponent<Animator>().speed = 1 / playRate;
				}
			}
		}

		// The same cleanup is repeated for race 1 units.
		var enemys = OrcFindTargetManager.getLivingObjs(1);
		foreach(var target in enemys)
		{
			if(target == null 
			   || target.GetComponent<VoStatusControll>().voState is LiveStateDie)
			{
				continue;
			}
			
			var voStatus = target.GetComponent<VoStatusControll>();
			var buffs = voStatus.buffSkillList;
			for(int i = buffs.Count - 1; i >= 0; i--)
			{
				if(buffs[i].causer_uuid != selfUUID )
				{
					continue;
				}
				Buff4Skill removeBuff = buffs[i];
				buffs.RemoveAt(i);
				if(removeBuff.type == 1)
				{
					float playRate = target.GetComponent<VoStatusControll>().getSkillCdRate();
					target.GetComponent<Animator>().speed = 1 / playRate;
				}
			}
		}



		int dropCount = _gameObject.GetComponent<VoStatusControll>().dropCount;
		if(dropCount > 0)
		{
			itemDrop(dropCount);
		}
	}

	private void itemDrop(int itemCount)
	{
		Vector3 startPosition = new Vector3(_gameObject.transform.position.x, 1, _gameObject.transform.position.z);

		for(int i = 0; i < itemCount; i++)
		{
			// The coroutines are hosted by the battle manager, not by the dying object that update
			// destroys.
			SingletonUnity<OrcBattleManager>.Instance.StartCoroutine(dropOne(startPosition));
		}
	}

	private IEnumerator dropOne(Vector3 startPosition)
	{
		float randAngle = Random.Range(0f, 360f);
		// This picks a random horizontal direction; its length of 1.5 drops out when it is
		// normalized below.
		Vector3 towardVec = Quaternion.Euler(0f, randAngle, 0f)* new Vector3(0, 0, 1.5f);
		GameObject obj = Object.Instantiate(Singleton<ModelLoader>.Instance.Load("SK_Item_Baoxiang_02")
			, startPosition, Quaternion.identity) as GameObject;
		float speedY = 2f;
		float speedXZ = Random.Range(6f, 8f);
		// The chest starts at height 1 with a downward speed of 2 that grows by 4 per second, so
		// it lands when 2t+2t² = 1, about 0.37 s. Meanwhile its horizontal speed falls from 6–8 by
		// 6 per second.
		while (obj.transform.position.y > 0f)
		{
			speedY += Time.deltaTime * 4;
			speedXZ -= Time.deltaTime * 6;
			float deltaY = speedY * Time.deltaTime;
			Vector3 towardXZ = towardVec.normalized * Time.deltaTime * speedXZ;
			obj.transform.position += new Vector3(towardXZ.x, -deltaY, towardXZ.z);
			yield return new WaitForFixedUpdate();
		}
		yield return new WaitForSeconds(Random.Range(0.6f, 1.4f));
		
		// The screen position is taken before the model is destroyed, so the icon appears where
		// the chest landed.
		var uiPosition = UiTools.WorldPositionTo2DCameraPosition(SingletonUnity<OrcUiManager>.Instance.uiCamera
		                                                   		, obj.transform.position);
		Object.Destroy(obj);

		int nextDepth = NGUITools.CalculateNextDepth(SingletonUnity<PanelBattleScript>.Instance.BoxTipGo);
		UISprite uiBaoXiangGo
			= NGUITools.AddSprite(SingletonUnity<PanelBattleScript>.Instance.gameObject
            		, SingletonUnity<PanelBattleScript>.Instance.functionAtlas, "baoxiang");
		uiBaoXiangGo.type = UIBasicSprite.Type.Simple;
		uiBaoXiangGo.depth = nextDepth;
		uiBaoXiangGo.transform.position = uiPosition;
		uiBaoXiangGo.transform.localScale = Vector3.one;
		uiBaoXiangGo.MakePixelPerfect();

		var tweenPosition = uiBaoXiangGo.gameObject.AddComponent<TweenPosition>();
		tweenPosition.from = uiBaoXiangGo.transform.localPosition;
		// The destination adds BoxTipGo's local position to the local positions of its parent and
		// grandparent.
		tweenPosition.to = SingletonUnity<PanelBattleScript>.Instance.BoxTipGo.transform.localPosition
				+ SingletonUnity<PanelBattleScript>.Instance.BoxTipGo.transform.parent.localPosition
					+ SingletonUnity<PanelBattleScript>.Instance.BoxTipGo.transform.parent.parent.localPosition;
		// ignoreTimeScale keeps the icon moving even when the time scale is zero.
		tweenPosition.ignoreTimeScale = true;
		tweenPosition.duration = 0.5f;
		// The counter increases only when the icon arrives, and the icon is removed at that
		// moment.
		EventDelegate.Add(tweenPosition.onFinished, delegate
        {
				SingletonUnity<PanelBattleScript>.Instance.addBaoXiangCount();
				Object.Destroy(uiBaoXiangGo);
		});
	}

	public override void update (float dt)
	{	//not animator.getCurrentAnimationClipState() because it's slower
		Animator animator = _gameObject.GetComponent<Animator>();
		if(animator == null)
		{
			// Without an Animator, the object is destroyed as soon as its legacy animation stops,
			// or at once if it has none.
			if(_gameObject.animation == null || !_gameObject.animation.isPlaying)
			{
				Object.Destroy(_gameObject);
			}
			return;
		}
		AnimatorStateInfo animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		// The flag is set only after the base layer actually reaches the die state, so a
		// normalizedTime above 1 left over from the previous state cannot destroy the object
		// early.
		if(!animatorPlaying && animatorStateInfo.IsName("Base Layer." + ActionUtil.ACTION_DIE))
		{
			animatorPlaying = true;
		}
		if(animatorStateInfo.normalizedTime > 1.0f && animatorPlaying)
		{
			Object.Destroy(_gameObject);
		}
	}
	public override void exit ()
	{
		if( coinsEffect != null)
		{
			Object.Destroy(coinsEffect);
		}
	}
}
