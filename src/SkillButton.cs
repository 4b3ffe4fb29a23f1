/*
 * Drives one hero's skill button in the stage UI by subscribing to Messenger channels keyed by
 * playerid for energy, buff, enable, silence, hp and close messages. Energy in persent fills a
 * water sprite and shrinks a shadow. When full, the water is swapped for a particle effect that
 * Update advances in unscaled time, and a click sends big_skill and empties the gauge. Buffs are
 * kept in BuffList and redrawn into a fixed pool of BuffIcon slots.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public class SkillButton : CButtonBase {
	
	public int playerid;

	
	public UISprite spriteHero;
	public UISprite spriteStar;
	public UIButton button;

	public UISprite bloodBg;
    public UISprite bloodValue;
    public UISprite bloodDead;
    public UISprite qulityBg;
    public GameObject objDead;

	public Transform tranStarPoint;
	public List<GameObject> listStars;

	public UISprite spriteWater;
	private Transform tranWater;

	public UISprite spriteShadow;
	public ParticleSystem waterParticle;

	public GameObject effectObj;
	public GameObject objFxClick;

	private float mWaterTimer;
	private int mWaterCount;
	/// <summary>
	/// Energy fraction; AddEnergy caps it at 1, and 1 or more means the big skill is ready.
	/// </summary>
	public float persent = 0;
	private int waterChangePerTime = 20;
	/// <summary>
	/// Full gauge height, used to scale both the water position and the shadow height.
	/// </summary>
	private int totalHeight = 99;
	public GameObject objWaterLine;

	/// <summary>
	/// 缓存buff信息，缓存后创建图片
	/// </summary>
	public Dictionary<int,AddBuffMsg> BuffList = new Dictionary<int, AddBuffMsg>();
	/// <summary>
	/// Fixed pool of icon slots; buffs beyond its count stay in BuffList but get no icon.
	/// </summary>
	public List<BuffIcon> buffIconList;

	public GameObject objLockClick;
	public GameObject objSlient;

	/// <summary>
	/// Channel names are built from playerid when subscribing, so playerid must already hold this
	/// hero's id.
	/// </summary>
	public override void Init ()
	{
		base.Init ();

		//回调
		UIEventListener.Get (button.gameObject).onClick += OnClick;	


		Messenger<EnergyMsg>.AddListener (StageChannel.Get (StageMsg.add_energy, playerid), AddEnergy);

		Messenger.AddListener (StageChannel.Get (StageMsg.close_skillIcon, playerid), CloseButton);

		Messenger<AddBuffMsg>.AddListener (StageChannel.Get (StageMsg.add_buff, playerid), AddBuff);
		Messenger<RemoveBuffMsg>.AddListener (StageChannel.Get (StageMsg.remove_buff, playerid), RemoveBuff);
		Messenger<bool>.AddListener (StageChannel.Get (StageMsg.set_skill_enable, playerid), SetEnable);
		Messenger<bool>.AddListener (StageChannel.Get (StageMsg.set_slient, playerid), SetSlient);

		persent = 0;

		tranWater = spriteWater.transform;

		SetWater();
	}

	void OnDisable()
	{

	}

    public void SetButton(SetPlayerMsg playermsg)
    {
        bloodValue.fillAmount = playermsg.Hp/playermsg.MaxHp;
    }

	public void LockClick(bool isLock)
	{
		objLockClick.SetActive (isLock);
	}
	public void SetEnable(bool isEnable)
	{
		LockClick (isEnable);
	}
	public void SetSlient(bool isSlient)
	{
		objSlient.SetActive (isSlient);
	}
    /// <summary>
    /// Portrait, stars and quality are set only if the hero is found, but SetButton is subscribed
    /// either way.
    /// </summary>
    public void Init(int id, Vector3 position)
	{
		

		playerid = id;
        HeroCore hero = PlayerCore.Instance.FindHero(playerid);
	    if (hero != null)
	    {
	        spriteHero.spriteName = hero.heroModel.icon;

	        for (int i = 0; i < listStars.Count; ++i)
	        {
	            // Shows the first mStar stars: with mStar 3, indices 0 to 2 are active.
	            if (hero.mStar-1 >= i)
	            {
	                listStars[i].SetActive(true);
	            }
	            else
	            {
	                listStars[i].SetActive(false);
	            }
	        }
	        qulityBg.spriteName = "quality"+hero.mQuality.ToString();

	        // Shifts the star row by 10 per missing star: mStar 3 gives x = 20.
	        tranStarPoint.localPosition = new Vector3((5 - hero.mStar) * 10,
	            tranStarPoint.localPosition.y, 0);

	        bloodValue.fillAmount = hero.GetAttributePercent(AttributeType.Hp);
	        
		}
		Messenger<SetPlayerMsg>.AddListener (StageChannel.Get (StageMsg.set_player, playerid), SetButton);
	}

	public void AddEnergy(EnergyMsg msg)
	{
		persent = msg.energy;
		if (persent > 1)
			persent = 1;
		// Reaching full energy hands this button to ModuleGuideManager.Register before the gauge
		// is redrawn.
		if (persent >= 1) 
		{
			ModuleGuideManager.Instance.Register (gameObject);
		}
		SetWater ();
	}

	public void AddBuff(AddBuffMsg msg)
	{
		// A repeated buff id keeps the first message stored.
		if (!this.BuffList.ContainsKey (msg.buffid)) {
			this.BuffList.Add (msg.buffid, msg);
		}
		UpdateBuff ();
	}
	public void RemoveBuff(RemoveBuffMsg msg)
	{
		if (this.BuffList.ContainsKey (msg.buffid)) {
			this.BuffList.Remove (msg.buffid);
		}
		UpdateBuff ();
	}

	public void UpdateBuff(){
		// Slot i gets the i-th buff in the dictionary's enumeration order; slots past the buff
		// count are cleared.
		List<AddBuffMsg> copybuffmsg = new List<AddBuffMsg> (this.BuffList.Values);
		for (int i = 0; i < this.buffIconList.Count; i++) {
			if(i < this.BuffList.Count){
				this.buffIconList[i].Init(copybuffmsg[i]);

			}else{
				this.buffIconList[i].Clear();
			}
		}

	}


	public void CloseButton()
	{
        objDead.SetActive(true);
        LockClick(true);
        tranStarPoint.gameObject.SetActive(false);
		objWaterLine.SetActive (false);
		effectObj.SetActive (false);
		objSlient.SetActive (false);
        bloodDead.fillAmount = bloodValue.fillAmount;
	}

	public void OnClick(GameObject obj)
	{
		base.OnClick ();


		// Clicks below full energy do nothing beyond the base click handling.
		if (persent >= 1) 
		{
			Messenger.Invoke (StageChannel.Get (StageMsg.big_skill, playerid));
			// Deactivating then activating restarts the click effect even if it is still playing.
			objFxClick.SetActive (false);
			objFxClick.SetActive (true);
			persent = 0;
			// Shadow is set to full height at once; SetWater then recomputes it for persent 0.
			spriteShadow.height = totalHeight;
			SetWater ();
		}
	}

	public void OnDestroy()
	{
		Messenger<SetPlayerMsg>.RemoveListener (StageChannel.Get (StageMsg.set_player, playerid), SetButton);
		Messenger.RemoveListener (StageChannel.Get (StageMsg.close_skillIcon, playerid), CloseButton);


		Messenger<AddBuffMsg>.RemoveListener (StageChannel.Get (StageMsg.add_energy, playerid), AddBuff);
		Messenger<EnergyMsg>.RemoveListener (StageChannel.Get (StageMsg.add_energy, playerid), AddEnergy);

		Messenger.RemoveListener (StageChannel.Get (StageMsg.close_skillIcon, playerid), CloseButton);
		Messenger<AddBuffMsg>.RemoveListener (StageChannel.Get (StageMsg.add_buff, playerid), AddBuff);
		Messenger<RemoveBuffMsg>.RemoveListener (StageChannel.Get (StageMsg.remove_buff, playerid), RemoveBuff);
		Messenger<bool>.RemoveListener (StageChannel.Get (StageMsg.set_skill_enable, playerid), SetEnable);
		Messenger<bool>.RemoveListener (StageChannel.Get (StageMsg.set_slient, playerid), SetSlient);
	}

	void Update()
	{
		WaterBehavior ();
		IgnoreTimeScale (effectObj);
	}

	private void IgnoreTimeScale(GameObject obj)
	{
		if (persent >= 1) 
		{
			// Simulating by unscaled time keeps the ready effect moving when Time.timeScale is
			// slowed or zero.
			ParticleSystem[] p = obj.GetComponentsInChildren<ParticleSystem> ();
			for (int i = 0; i < p.Length; i++) {
				p [i].Simulate (Time.unscaledDeltaTime, true, false);
			}
		}
	}

	public void WaterBehavior()
	{
		// Counts frames: the first swap comes on frame 20, then mWaterTimer resets to 1, so later
		// swaps come every 19 frames, cycling the suffix 0, 1 to 6, then 1 to 6.
		mWaterTimer++;
	
		if (mWaterTimer == waterChangePerTime)
		{
			spriteWater.spriteName = "shui" + mWaterCount;

			mWaterCount++;
			
			if(mWaterCount>6)
			{
				mWaterCount = 1;
			}
			mWaterTimer = 1;
		}
	}

	public void SetWater()
	{
		if (persent >= 1) 
		{
			spriteWater.gameObject.SetActive (false);
			effectObj.SetActive (true);
		}
		else
			if (persent <= 0) 
		{
			
			
			spriteWater.gameObject.SetActive (true);
			effectObj.gameObject.SetActive (false);
			// persent 0 puts the water at y 0; in the middle branch, 0.5 gives FloorToInt(49.5) =
			// 49.
			tranWater.localPosition = new Vector3 (0, Mathf.FloorToInt (persent * totalHeight), 0);
			if (waterParticle.isPlaying) {
				waterParticle.startLifetime = 1;
				waterParticle.Stop ();
			}
		} else {
			tranWater.localPosition = new Vector3 (0, Mathf.FloorToInt (persent * totalHeight), 0);
		}

		// Shadow covers the empty part: 0.5 gives 99 - 49 = 50, full energy gives 0.
		spriteShadow.height = totalHeight - Mathf.FloorToInt (totalHeight * persent);
	}

}
