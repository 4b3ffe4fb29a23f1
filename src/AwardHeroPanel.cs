/*
 * Shows awarded heroes one at a time as 3D models. Push stacks a hero id and shows it at once when
 * no model is on screen. Pop destroys the current model and shows the next stacked id, or removes
 * the panel and calls OnCloseHandler. ShowHero builds the avatar and points updateHandle at
 * MoveUpdate, which Update runs every frame. When the model is close to nearTran, OnReach switches
 * updateHandle to RotationUpdate, which keeps spinning the model.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AwardHeroPanel : GameBase
{
	
	private static AwardHeroPanel instance = null;
	/// <summary>
	/// Creates the panel through ModelManager the first time it is read. The setter ignores
	/// whatever is assigned, so only this getter ever fills the field.
	/// </summary>
	public static AwardHeroPanel Instance {
		get {
			if (instance == null) {
				instance = Singleton<ModelManager>.Instance.Create<AwardHeroPanel> ("AwardHeroPanel", Vector3.zero);
			}
			return AwardHeroPanel.instance;
		}
		
		set {
			
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	public void Pop()
	{
		GameObject.Destroy(objHero);
		// Ids come off the stack last-in first-out. The panel closes and OnCloseHandler runs only
		// after the last stacked hero has been dismissed.
		if(heroStack.Count > 0)
		{
			ShowHero (heroStack.Pop ());
		}else
		{
			Remove ();
			
			if(OnCloseHandler != null)
			{
				OnCloseHandler();
			}
		}
	}
	
	public void Push (int id)
	{
		heroStack.Push (id);
		// If a model is already on screen, the new id waits on the stack until the next Pop.
		if(objHero == null)
		{
			ShowHero (heroStack.Pop ());
		}
	}
	public Transform farTran;
	public Transform nearTran;
		
	public Stack<int> heroStack = new Stack<int> ();
	public Transform tranPlayer;
	public float smooth;
	/// <summary>
	/// Turn speed in degrees per second about the Y axis. RotationUpdate applies it in the negative
	/// direction.
	/// </summary>
	public float smoothRotation = 20f;
	public  ActionDelegate updateHandle;
	public ActionDelegate OnCloseHandler;
	public HeroCore currentHero;
	public GameObject objHero;
	public Transform tranRoot;
	public int currentid = -1;
	public int star = -1;
	
	public void OnEnd()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		if (updateHandle != null)
		{
			updateHandle();
		}
	}
	
	void MoveUpdate()
	{
		// Lerp by deltaTime*smooth covers a fixed fraction of the remaining gap each frame and
		// never quite lands. The 0.1 unit cutoff is what hands over to OnReach.
		if (Vector3.Distance(tranPlayer.position, nearTran.position) > 0.1f)
		{
			tranPlayer.position = Vector3.Lerp(tranPlayer.position, nearTran.position, Time.deltaTime * smooth);
		
		}else
		{
			OnReach();
		}
	}
	
	void RotationUpdate()
	{
		tranPlayer.Rotate(0, -Time.deltaTime * smoothRotation, 0);
	}
	
	public void OnReach()
	{
		updateHandle = RotationUpdate;
	}
	
	int heroId;
	
	void ShowHero(int id)
	{
		heroId = id;
		SoundManager.Instance.Play(632);
		// The hero's own clip, named from its id plus "_hero", plays one second after the shared
		// sound. heroId is stored first so the delayed call reads it.
		SingletonUnity<TimerAction>.Instance.DoAction(1f, PlayHeroSound);
		currentHero = Singleton<PlayerCore>.Instance.FindHeroCore(id);
		// A star value other than -1 is written onto the HeroCore that FindHeroCore returned.
		if (star != -1 && currentHero != null)
		{
				currentHero.mStar = star;
		}
		if (currentHero != null)
		{
			AvatarBase avatar = Singleton<ModelManager>.Instance.Create<AvatarBase>(currentHero.heroModel.prefab, farTran.position);
			if (avatar != null)
			{
				objHero = avatar.gameObject;
				tranPlayer = avatar.tran;
				tranPlayer.position = farTran.position;
				
				// Parenting under tranRoot with a zero local position puts the model at the root's
				// origin. MoveUpdate then pulls it toward nearTran.
				tranPlayer.SetParent(tranRoot);
				tranPlayer.localPosition = Vector3.zero;
				
				avatar.fxFollow.gameObject.SetActive(false);
			}
		}
		
		updateHandle = MoveUpdate;
		UIManager.mInstance.AddOpen(HudType.AwardUIHeroPanel, PanelCloseType.None);
	}
	
	public void DesHero()
	{
		objHero.gameObject.SetActive(false);
		nearTran.gameObject.SetActive(false);
	}
	
	void PlayHeroSound()
	{
		SoundManager.Instance.Play(heroId+"_hero");
	}
	void HeroEnd()
	{
		
	}
}
