/*
 * Drives one boss gate tile on the boss map. Setdata looks up the boss record by id and shows the
 * tile as unlocked, with its remaining sweep count, or as locked and grayed. If the boss is
 * today's, the tile lights up and broadcasts GateActiveGridClick. Every tile listens for that
 * message so only the matching tile keeps its glow. Tiles also listen for SweepOver to recount.
 * Pressing a tile broadcasts the same click, and a locked tile first shows its opening days in
 * BossMapTips.
 */
using UnityEngine;
using game.module.boss;
using game.module.battle;

public class ActiveGateGrid : MonoBehaviour {

	public UISprite bgPic;		 //关卡
	public UISprite faguang;	 //发光效果
	public UISprite unlock;		//上锁
	public UILabel time;		//开放时间 
	public UILabel decription;	//描述
	private bool _isUnlock;		//是否已经解锁
	public int _bossId;

	private laboratoryTotalModel _data;
	private int _sweepCnt;
	void Awake ()
	{
		UIEventListener.Get( this.gameObject ).onPress = OnPressHandler;

	}

	void Start ()
	{
		// BossMapPanel calls Setdata right after creating the tile, so by the time Start runs the
		// sprite is already "guanqia_" plus the boss id. Ids 1 to 3 pick sy_boss_08 to sy_boss_10,
		// and any other sprite name leaves the description unchanged.
		if(bgPic.spriteName == "guanqia_1")
		{
			decription.text = Locallanguage.Get("sy_boss_08");
		}
		else if(bgPic.spriteName == "guanqia_2")
		{
			decription.text = Locallanguage.Get("sy_boss_09");
		}
		else if(bgPic.spriteName == "guanqia_3")
		{
			decription.text = Locallanguage.Get("sy_boss_10");
		}
	}

	void OnDisable()
	{
		// These removals mirror the two AddListener calls in OnEnable, so a hidden or destroyed
		// tile stops reacting to clicks and sweep results.
		Messenger<laboratoryTotalModel>.RemoveListener(BossMapChannel.Get(BossMapMsg.GateActiveGridClick), ClickWhich);
		Messenger<S2CBossPointChoose>.RemoveListener(BossMapChannel.Get(BossMapMsg.SweepOver),FreshSweepCnt);
	}

	void OnEnable()
	{
		Messenger<laboratoryTotalModel>.AddListener(BossMapChannel.Get(BossMapMsg.GateActiveGridClick), ClickWhich);
		Messenger<S2CBossPointChoose>.AddListener(BossMapChannel.Get(BossMapMsg.SweepOver),FreshSweepCnt);
		// Each tile starts unlit; Setdata or a later GateActiveGridClick for this boss turns the
		// glow on.
		faguang.alpha = 0f;
	}

	public void Setdata(int bossId)
	{
		_bossId = bossId;
		_data = CTable<int,laboratoryTotalModel, laboratoryTotalList>.Find(bossId);
		bgPic.spriteName = "guanqia_"+ bossId;
		//默认展示当前可去的
		if(Singleton<LaboratoryCore>.Instance.isOpen(bossId))
		{
			unlock.alpha = 0f;
			IsUnlock = true;
			PictureGrayOrBright.Normal(this.gameObject);
			Refresh();
		}
		else
		{
			unlock.alpha = 1f;
			IsUnlock = false;
			time.text = Locallanguage.Get("sy_lab_02");
			PictureGrayOrBright.GrayNoBlue(this.gameObject);
			time.color = new Color(1.0f,0.92156863f,0.75294118f);
			decription.color = new Color(0.52156866f,0.52156866f,0.52156866f);
		}

		// The whole tile may have just been grayed, so the glow sprite is put back to normal
		// colours to show in colour when lit.
		PictureGrayOrBright.Normal(faguang.gameObject);
		// Because the panel builds tiles in a loop, tiles created earlier are already listening
		// and switch their glow off. BossMapPanel.ClickShow also receives this broadcast and fills
		// in today's boss details.
		if(Singleton<LaboratoryCore>.Instance.IsTodayData(bossId))
		{
			faguang.alpha = 1f;
			Singleton<LaboratoryCore>.Instance.SetDefaultHeroList(_data.id);
			Messenger<laboratoryTotalModel>.Invoke(BossMapChannel.Get(BossMapMsg.GateActiveGridClick), _data);
		}
	}

	void Refresh(S2CBossPointChoose info=null)
	{
		// Remaining sweeps = table num minus the channel_cnt stored for this boss. For example,
		// num 5 and channel_cnt 2 give "Time:[FFFFFF]3[-]/5". At 0 the count is wrapped in the red
		// NGUI colour tag instead of white.
		_sweepCnt = CTable<int,laboratoryTotalModel, laboratoryTotalList>.Find(_bossId).num - 
			Singleton<LaboratoryCore>.Instance.getMsgByBossId(_bossId).channel_cnt;
		string colorString = _sweepCnt == 0 ? "[FF0000]" : "[FFFFFF]";
		time.text = string.Format("Time:{0}/{1}",colorString+_sweepCnt+"[-]",
			CTable<int,laboratoryTotalModel, laboratoryTotalList>.Find(_bossId).num.ToString());//次数
	}

	void FreshSweepCnt(S2CBossPointChoose info)
	{
		// SweepOver arrives on every tile for any boss, so only the tile whose id matches
		// recounts.
		if(info.boss_id == _bossId)
		{
			Refresh(info);
		}
	}


	void OnPressHandler(GameObject obj, bool ta)
	{
		// NGUI reports true on press-down and false on release. On press-down a locked tile also
		// shows its tip at the tile's position. Locked and unlocked tiles both record
		// currentBossId and broadcast the click. On release the tip is hidden if it exists.
		if(ta)
		{
			if(!IsUnlock)
			{
				BossMapTips.ShowTips(Locallanguage.Get("sy_lab_03")+"\n"+
					Singleton<LaboratoryCore>.Instance.NumToWeek(_data.time.ToString()));
				BossMapTips.Instance.gameObject.transform.localPosition = this.transform.localPosition;
			}
			Singleton<LaboratoryCore>.Instance.currentBossId = _data.id;
			Messenger<laboratoryTotalModel>.Invoke(BossMapChannel.Get(BossMapMsg.GateActiveGridClick), _data);
		}
		else
		{
			if(BossMapTips.Instance != null)
			{
				BossMapTips.Instance.SetShow(false);
			}
		}
	}
	/// <summary>
	/// Every tile gets this broadcast, so at most one tile glows at a time.
	/// </summary>
	void ClickWhich(laboratoryTotalModel data)
	{
		if(data.id == _bossId)
		{
			faguang.alpha = 1f;
		}
		else
		{
			faguang.alpha = 0f;
		}
	}

	bool IsUnlock
	{
		get{return _isUnlock;}
		set{_isUnlock = value;}
	}
}
