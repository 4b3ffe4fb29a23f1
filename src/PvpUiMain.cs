/*
 * Main PvP battle HUD. The Init methods build per-player head icons, overhead HP bars and minimap
 * markers from the match-start data, keyed by player id, and set up the local hero's four skill
 * buttons. HP, SP, revive and score updates are then routed to those widgets by id. While enabled,
 * the panel listens for kill pushes, which show the slain banner and announcer sounds, and for
 * match end, which briefly slows time before replacing this panel with the result panel.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PvpUiMain : BattleBasePanelScript
{
	public PvpSlainPanel pvpSlainPanel;
	public PvpRevivePanel pvpRevivePanel;
    public UIGrid left_player_headicon_grid;
    public UIGrid right_player_headicon_grid;
    public GameObject hp_bar_container;
    public GameObject mini_map_container;

    public PvpUiSkill ui_skill_normal;
    public PvpUiSkill ui_skill_da;
    public PvpUiSkill ui_skill_1;
    public PvpUiSkill ui_skill_2;


    public UILabel m_pLeftKillNumber;
    public UILabel m_pRightKillNumber;

    public UILabel m_pName;
    public UILabel m_pLv;
    public UILabel m_pKillnum;
    public UILabel m_pDeathnum;
    public UILabel m_pTime;
    public UILabel cd_time_label;

    /// <summary>
    /// headUis is filled with Add, so a duplicate id throws; the other two maps use the indexer, so
    /// a repeated id replaces the earlier widget.
    /// </summary>
    Dictionary<int, PvpUiHeroHead> headUis = new Dictionary<int, PvpUiHeroHead>();
    Dictionary<int, PvpUiHpCtrl> hpBarMap = new Dictionary<int, PvpUiHpCtrl>();
    
    Dictionary<int, PvpUiMiniHead> miniHeadMap = new Dictionary<int, PvpUiMiniHead>();

    public override void InitPanel()
    {
    }
    
    /// <summary>
    /// Added here and removed in OnDisable with the same keys and handlers, so the panel reacts to
    /// pushes only while enabled.
    /// </summary>
    void OnEnable()
    {
        Messenger<game.module.battle.PushPvpEnd>.AddListener(ServerNetEvent.PushPvpEnd.ToString(), ReceivePushPvpEnd);
        Messenger<game.module.battle.PushPvpKill>.AddListener(ServerNetEvent.PushPvpKill.ToString(), ReceivePushPvpKill);
    }

    void OnDisable()
    {
        Messenger<game.module.battle.PushPvpEnd>.RemoveListener(ServerNetEvent.PushPvpEnd.ToString(), ReceivePushPvpEnd);
        Messenger<game.module.battle.PushPvpKill>.RemoveListener(ServerNetEvent.PushPvpKill.ToString(), ReceivePushPvpKill);
    }

	float prevTime;
	int lastSeconds = 0;
	bool m_isSound = false;
	AudioClip m_pLastAudioclip;

	void FixedUpdate()
	{
		updateElapseTime();
	}

    private void ReceivePushPvpKill(game.module.battle.PushPvpKill msg)
    {
		Debug.Log("有人被杀了");
		StopCoroutine(WaitSoundPlayTime(msg.sound_effect));
		// Without a banner assigned, the announcer sounds are skipped too.
		if( null == pvpSlainPanel)
		{
			return;
		}
		
		// The banner is activated before ChangeData because ChangeData starts a coroutine on it,
		// which Unity does not allow on an inactive object.
		pvpSlainPanel.gameObject.SetActive(true);
		pvpSlainPanel.ChangeData(msg.killer_id, msg.die_id);

		if(msg.sound_effect.Count <= 0)
		{
			Debug.Log("没有内容sound");
			return;
		}

		StartCoroutine(WaitSoundPlayTime(msg.sound_effect));

	}
	/// <summary>
	/// Each PVP_KILL_SOUND_EFFECT value is cast to int and used as an index here, so this order
	/// must match the enum's numeric values; the table has 13 entries, indexes 0 to 12.
	/// </summary>
	private string[] PvpSounds = {"null", "firstblood", "double_kill",
		"triple_kill", "killing_spree", "dominating",
		"megakill", "unstoppable", "whickedsick",
		"monsterkill", "godlike", "holyshit", "Ace"};
	/// <summary>
	/// Plays the sounds in list order with a two-second scaled-time wait after each, so three
	/// effects keep the coroutine running about six seconds.
	/// </summary>
	System.Collections.IEnumerator WaitSoundPlayTime(List<game.module.battle.PVP_KILL_SOUND_EFFECT> soundlist)
	{
		for( int i = 0; i < soundlist.Count; i++ )
		{
			Debug.Log(soundlist[i].ToString());
			SoundManager.Instance.Play(PvpSounds[(int)soundlist[i]]);
			yield return new WaitForSeconds(2);
		}
	}

	
	/// <summary>
	/// Each time at least one second has passed since prevTime, lastSeconds rises by one and the
	/// label shows 600 minus it, so the third tick shows 597. prevTime starts at 0, so the first
	/// tick comes once Time.time reaches 1.
	/// </summary>
	void updateElapseTime()
	{
		if(Time.time - prevTime >= 1f)
		{
			lastSeconds++;
			prevTime = Time.time;
			m_pTime.text = OrcTools.GetFormatTime(600 - lastSeconds);
		}
	}

    private void ReceivePushPvpEnd(game.module.battle.PushPvpEnd msg)
    {
		Debug.Log("战斗结束了");
		Singleton<SecretCore>.Instance.pushPvpEnd = msg;
		PvpManager.Instance.BattleStatus = BattleStatus.END;
		// Time runs at a fifth of normal speed; since WaitForSeconds uses scaled time, the
		// 0.4-second wait in delayShowResultPanel lasts about two real seconds.
		Time.timeScale = 0.2f;
		StartCoroutine(delayShowResultPanel());
    }

    IEnumerator delayShowResultPanel()
    {
        yield return new WaitForSeconds(0.4f);
        Time.timeScale = 1;

        UIManager.mInstance.Close(HudType.PvpMainPanel, PanelCloseType.None);
        UIManager.mInstance.Open(HudType.PvpBattleResultPanel, PanelCloseType.None);
    }

    public void InitHead()
    {
        m_pName.text = NetData.mPlayerData.mName;
        m_pLv.text = NetData.mPlayerData.mLevel.ToString();
        m_pKillnum.text = "0";
        m_pDeathnum.text = "0";
    }
    
    /// <summary>
    /// Each player id in the start data must already be in pvpPlayerMap with a hero object; the
    /// portrait comes from the start message's hero template, the rest from the PvpDataManager
    /// record.
    /// </summary>
    public void InitPlayerIcons()
    {
        game.module.battle.PushPvpStart pvpPlayerInfo = Singleton<SecretCore>.Instance.pvpPlayerInfo;
        foreach (game.module.battle.BeanPvpPlayer bean in pvpPlayerInfo.left_pvp_player)
        {
            int playerId = bean.id;
            int heroTempId = bean.hero.template_id;
            OrcHeroModel orcModel = CTable<int, OrcHeroModel, OrcHeroList>.Find(heroTempId);
            
            PvpPlayerBean playerBeanData = Singleton<PvpDataManager>.Instance.pvpPlayerMap[playerId];
            HeroCore heroCore = playerBeanData.hero_info;
            
            PvpUiHeroHead uiHead = HudManager.Instance.Create<PvpUiHeroHead>("PvpPanel/PvpHeroHeadIcon", left_player_headicon_grid.gameObject.transform);
            uiHead.init(orcModel, heroCore, playerBeanData.name, playerBeanData.heroGo.GetComponent<PlayerStatusController>());
            headUis.Add(playerId, uiHead);
        }

        foreach (game.module.battle.BeanPvpPlayer bean in pvpPlayerInfo.right_pvp_player)
        {
            int playerId = bean.id;
            int heroTempId = bean.hero.template_id;
            OrcHeroModel orcModel = CTable<int, OrcHeroModel, OrcHeroList>.Find(heroTempId);
            
            PvpPlayerBean playerBeanData = Singleton<PvpDataManager>.Instance.pvpPlayerMap[playerId];
            HeroCore heroCore = playerBeanData.hero_info;

            PvpUiHeroHead uiHead = HudManager.Instance.Create<PvpUiHeroHead>("PvpPanel/PvpHeroHeadIcon", right_player_headicon_grid.gameObject.transform);
            uiHead.init(orcModel, heroCore, playerBeanData.name, playerBeanData.heroGo.GetComponent<PlayerStatusController>());
            headUis.Add(playerId, uiHead);
        }

        // Flagged only after all icons are added, so each grid lays out with every child present.
        left_player_headicon_grid.repositionNow = true;
        right_player_headicon_grid.repositionNow = true;
        

    }
    
    
    
    /// <summary>
    /// One bar per player, left side then right, each bound to that player's hero status
    /// controller; InitMiniMaps follows the same pattern.
    /// </summary>
    public void InitHpBars()
    {
        game.module.battle.PushPvpStart pvpPlayerInfo = Singleton<SecretCore>.Instance.pvpPlayerInfo;
        foreach (game.module.battle.BeanPvpPlayer bean in pvpPlayerInfo.left_pvp_player)
        {
            int playerId = bean.id;
            
            PvpPlayerBean playerBeanData = Singleton<PvpDataManager>.Instance.pvpPlayerMap[playerId];
            PvpUiHpCtrl hpCtrl = HudManager.Instance.Create<PvpUiHpCtrl>("PvpPanel/PvpHpBar", hp_bar_container.transform);
            hpCtrl.Init(playerBeanData.heroGo.GetComponent<PlayerStatusController>());
            hpBarMap[playerId] = hpCtrl;
        }
        
        foreach (game.module.battle.BeanPvpPlayer bean in pvpPlayerInfo.right_pvp_player)
        {
            int playerId = bean.id;
            
            PvpPlayerBean playerBeanData = Singleton<PvpDataManager>.Instance.pvpPlayerMap[playerId];
            PvpUiHpCtrl hpCtrl = HudManager.Instance.Create<PvpUiHpCtrl>("PvpPanel/PvpHpBar", hp_bar_container.transform);
            hpCtrl.Init(playerBeanData.heroGo.GetComponent<PlayerStatusController>());
            hpBarMap[playerId] = hpCtrl;
        }

    }
    
    

    public void InitMiniMaps()
    {

        game.module.battle.PushPvpStart pvpPlayerInfo = Singleton<SecretCore>.Instance.pvpPlayerInfo;
        foreach (game.module.battle.BeanPvpPlayer bean in pvpPlayerInfo.left_pvp_player)
        {
            int playerId = bean.id;
            
            PvpPlayerBean playerBeanData = Singleton<PvpDataManager>.Instance.pvpPlayerMap[playerId];
            
            PvpUiMiniHead uiMiniHead = HudManager.Instance.Create<PvpUiMiniHead>("PvpPanel/mini_head_icon", mini_map_container.transform);
            uiMiniHead.Init(playerBeanData.heroGo.GetComponent<PlayerStatusController>());
            miniHeadMap[playerId] = uiMiniHead;
        }

        foreach (game.module.battle.BeanPvpPlayer bean in pvpPlayerInfo.right_pvp_player)
        {
            int playerId = bean.id;
            
            PvpPlayerBean playerBeanData = Singleton<PvpDataManager>.Instance.pvpPlayerMap[playerId];
            
            PvpUiMiniHead uiMiniHead = HudManager.Instance.Create<PvpUiMiniHead>("PvpPanel/mini_head_icon", mini_map_container.transform);
            uiMiniHead.Init(playerBeanData.heroGo.GetComponent<PlayerStatusController>());
            miniHeadMap[playerId] = uiMiniHead;
        }

    }

    /// <summary>
    /// Normal attack and big skill are always valid; slot 2 needs quality 1 or more and slot 3
    /// quality 3 or more, so a quality-2 hero gets slot 3 set up as not valid.
    /// </summary>
    public void InitSkillIcons()
    {
        PlayerStatusController statusCtrl = PvpManager.Instance.masterGo.GetComponent<PlayerStatusController>();
        initSkillIcon1(statusCtrl, ui_skill_normal, 0, true);
        initSkillIcon1(statusCtrl, ui_skill_da, 1, true);
        
        int heroQuality = statusCtrl.heroCore.mQuality;
        if(heroQuality >= 1)
        {
            initSkillIcon1(statusCtrl, ui_skill_1, 2, true);
        }
        else
        {
            initSkillIcon1(statusCtrl, ui_skill_1, 2, false);
        }
        
        if(heroQuality >= 3)
        {
            initSkillIcon1(statusCtrl, ui_skill_2, 3, true);
        }
        else
        {
            initSkillIcon1(statusCtrl, ui_skill_2, 3, false);
        }
    }
    
    /// <summary>
    /// Index 0 uses the normal attack sprite; other indexes look up the skill id at that position
    /// of the hero's skill id list. The cooldown comes from the dash-separated skill_list entry at
    /// the same index, truncated to int.
    /// </summary>
    void initSkillIcon1(PlayerStatusController statusCtrl, PvpUiSkill pvpUiSkill, int skillIndex, bool isValid)
    {
        List<int> orcSkillList = statusCtrl.heroCore.mSkillIdList;
        
        string spriteName = "normal_skill_icon";
        if(skillIndex > 0)
        {
            int skillId = statusCtrl.heroCore.mSkillIdList[skillIndex];
            SkillModel skillModel = CTable<int, SkillModel, SkillList>.Find(skillId);
            spriteName = skillModel.icon;
        }
        string skillsId = statusCtrl.heroModel.skill_list;
        string[] array = skillsId.Split('-');
        // A short skill_list hides the button instead, e.g. "11-12-13" has three entries, so index
        // 3 hides ui_skill_2; disableSkills and enableGo check activeSelf for that case.
        if(skillIndex >= array.Length)
        {
            pvpUiSkill.gameObject.SetActive(false);
            return;
        }
        OrcSkillModel orcSkillModel = CTable<int, OrcSkillModel, OrcSkillList>.Find(int.Parse(array[skillIndex]));
        float cdTime = orcSkillModel.cd_time;
        pvpUiSkill.Init(spriteName, isValid, (int)cdTime, skillIndex);
    }



    void Update() 
    {

	}
    
	
    public void changeHp(int playerId, int newHp, int maxHp)
    {
        // An id not added by InitPlayerIcons throws KeyNotFoundException.
        PvpUiHeroHead uiHead = headUis[playerId];
        uiHead.changeHp(newHp, maxHp);
    }

    public void changeSp(int playerId, int newSp, int maxSp)
    {
        PvpUiHeroHead uiHead = headUis[playerId];
        uiHead.changeSp(newSp, maxSp);

        // Only the local player's SP is forwarded to the big-skill button's castBigCheck.
        if (playerId == NetData.mPlayerData.mID)
        {
            ui_skill_da.castBigCheck(newSp);
        }
    }
    
    
    /// <summary>
    /// Same index order as InitSkillIcons; any other index gives null.
    /// </summary>
    public PvpUiSkill getUiSkill(int skillIndex)
    {
        switch (skillIndex) 
        {
            case 0:
                return ui_skill_normal;
            case 1:
                return ui_skill_da;
            case 2:
                return ui_skill_1;
            case 3:
                return ui_skill_2;
            default:
                return null;
        }
    }
    
    


    
    public void disableSkills()
    {
        ui_skill_normal.diableMy();
        ui_skill_da.diableMy();
        ui_skill_1.diableMy();
		if(ui_skill_2.gameObject.activeSelf)
		{
			ui_skill_2.diableMy();
		}
    }
    
    /// <summary>
    /// Revive handling for one player: shows the HP bar and minimap marker again and, for the local
    /// player, re-enables the shown skill buttons with the given SP.
    /// </summary>
    public void enableGo(int playerId, int aHp, int aSp)
    {
        hpBarMap[playerId].rebornGo();
        miniHeadMap[playerId].heroReborn();
        if (playerId == NetData.mPlayerData.mID)
        {
            ui_skill_normal.enableMy(aSp);
            ui_skill_da.enableMy(aSp);
            ui_skill_1.enableMy(aSp);
            
            if(ui_skill_2.gameObject.activeSelf)
			{
				ui_skill_2.enableMy(aSp);
			}
        }
        // Passing aHp as both values fills the head HP bar, e.g. 1200/1200 gives 1.
        changeHp(playerId, aHp, aHp);
    }

	public void refreshScore(game.module.battle.PushScoreChange msg)
    {
		int killerId = msg.killer_id;
		int dieId = msg.die_player_id;
		// Killer is checked first, so if the local player is both killer and victim only the kill
		// count changes.
		if( killerId == NetData.mPlayerData.mID)
		{
			m_pKillnum.text = msg.kill_count + "";
		}
		else if(dieId == NetData.mPlayerData.mID)
		{
			m_pDeathnum.text = msg.die_count + "";
		}
		// On the left side, total_score index 0 goes to the left label; on any other side the
		// values are swapped, so the left label shows index 1.
		if(SingletonUnity<PvpManager>.Instance.MySide == PVP_SIDE.LEFT)
		{
			m_pLeftKillNumber.text = msg.total_score[0] + "";
			m_pRightKillNumber.text = msg.total_score[1] + "";
		}
		else
		{
			m_pLeftKillNumber.text = msg.total_score[1] + "";
			m_pRightKillNumber.text = msg.total_score[0] + "";
		}
    }

	public void ShowReviveInfo(int player_id)
	{
		if( null == pvpRevivePanel)
		{
			return;
		}
		
		// Activated before ChangeData for the same reason as the slain banner: ChangeData starts a
		// coroutine.
		pvpRevivePanel.gameObject.SetActive(true);
		pvpRevivePanel.ChangeData(player_id);
	}
}
