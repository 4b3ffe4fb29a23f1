/*
 * Result screen for a craft battle, rebuilt every time the panel is enabled. It reads the finished
 * battle from CraftManager and fills in the win or lose sprite, the local player's icon, frame,
 * name, level, stars and ranking change. It then creates one hero item per hero for the local
 * player and for the enemy from SecretCore's match info. Each item is set from CraftManager's
 * remaining-HP map, either as dead or with a life fraction. OnDisable destroys the items so the
 * next enable starts from empty lists. Next returns to the lobby, and Data opens the injury data
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using game.module.question;
using game.module.battle;

public class GodsWarBattleResultPanel : BasePanelScript
{
    public UISprite m_pWinorLoser;

    public UISprite m_pHeadFrame;

    public UISprite m_pIcon;

    public UISprite m_pStarChange;

    public UISprite m_pLvChange;

    public UILabel m_pName;

    public UILabel m_pLevel;

    public UIGrid m_pMyHeroGrid;

    public UIGrid m_pEnemyHeroGrid;

    public UIButton m_pBtnData;

    public UIButton m_pBtnNext;

    public GodsWarBattleResultHeroItem heroitem;

    public PvpInjuryDataPanel m_pPvpInjuryDataPanel;

    public List<UISprite> m_pStarList = new List<UISprite>();

    private PushCraftBattleFinish battleFinish;
    private List<GodsWarBattleResultHeroItem> m_pMyheroList = new List<GodsWarBattleResultHeroItem>();
    private List<GodsWarBattleResultHeroItem> m_pEnemyheroList = new List<GodsWarBattleResultHeroItem>();

    /// <summary>
    /// Data is filled before the click handlers are bound. Because onClick is assigned, re-enabling
    /// replaces the handlers and does not stack them.
    /// </summary>
    void OnEnable()
    {
        /// 初始化数据
        ChangeData();

        /// 事件
        UIEventListener.Get(m_pBtnData.gameObject).onClick = BtnData_OnClickHandler;

        UIEventListener.Get(m_pBtnNext.gameObject).onClick = BtnNext_OnClickHandler;
    }

    void OnDisable()
    {
        ClearHeroItem();
    }

    private void ChangeData()
    {
        // If no finished battle is stored, Init returns at once, and neither the header nor the
        // hero lists are filled.
        battleFinish = SingletonUnity<CraftManager>.Instance.pushCraftBattleFinish;
        Init();
    }

	/// <summary>
	/// 创建我方英雄列表
	/// </summary>
    private void CreateMyHeroItem()
    {
        // An empty match list leaves the local side with no items and skips the HP step.
        if (Singleton<SecretCore>.Instance.craftMatchInfo.match_player.Count <= 0)
        {
            return;
        }

        BeanCraftMatchPlayer _matchplayer = null;

        // The loop does not stop at a match, so if several entries carry the local id, the last
        // one is used.
        for (int _index = 0; _index < Singleton<SecretCore>.Instance.craftMatchInfo.match_player.Count; _index++)
        {
            if (Singleton<SecretCore>.Instance.craftMatchInfo.match_player[_index].player_id == NetData.mPlayerData.mID)
            {
                _matchplayer = Singleton<SecretCore>.Instance.craftMatchInfo.match_player[_index];
            }
        }

        if (_matchplayer == null)
        {
            return;
        }

        for (int _index = 0; _index < _matchplayer.heros.Count; _index++)
		{
            // Instantiating the template component clones its whole GameObject. SetActive(true)
            // makes the clone visible even if the template is kept inactive.
            GodsWarBattleResultHeroItem item = Instantiate(heroitem) as GodsWarBattleResultHeroItem;

			item.transform.parent = m_pMyHeroGrid.transform;

			// Setting transform.parent keeps the world scale, so the local scale is reset to one
			// to match the grid.
			item.transform.localScale = Vector3.one;

            item.gameObject.SetActive(true);

            item.ChangeData(_matchplayer.heros[_index]);

            m_pMyheroList.Add(item);
		}

        // Repositioning after all items are added lays out the grid once, with the full count.
        m_pMyHeroGrid.Reposition();

        // HP is applied only after the items exist, because SetHeroItemData walks the lists filled
        // above.
        SetHeroItemData(_matchplayer);
    }

    /// <summary>
    /// 设置英雄数据
    /// </summary>
    private void SetHeroItemData(BeanCraftMatchPlayer _matchplayer)
    {
        // The HP map is keyed by player id. If a player has no entry, every hero already created
        // for that side is marked dead.
        Map<int, CraftHeroStatBean> _heroleftHpInfo = SingletonUnity<CraftManager>.Instance.leftHpInfo.Get(_matchplayer.player_id);
        if (_heroleftHpInfo == null)
        {

            // The side is chosen by comparing the player id with the local player's id, both here
            // and in the branch below.
            if (_matchplayer.player_id == NetData.mPlayerData.mID)
            {
                for (int _index = 0; _index < m_pMyheroList.Count; _index++)
                {
                    m_pMyheroList[_index].SetHeroDie();
                }
            }
            else
            {
                for (int _index = 0; _index < m_pEnemyheroList.Count; _index++)
                {
                    m_pEnemyheroList[_index].SetHeroDie();
                }
            }
            return;
        }
        if (_matchplayer.player_id == NetData.mPlayerData.mID)
        {
            CraftHeroStatBean _statBean = null;
            for (int _index = 0; _index < m_pMyheroList.Count; _index++)
            {
                // Each hero is looked up by its template id. A missing entry marks it dead;
                // otherwise its bar is set to hp / maxHp.
                _statBean = _heroleftHpInfo.Get(m_pMyheroList[_index].Player_id);
                if (_statBean == null)
                {
                    m_pMyheroList[_index].SetHeroDie();
                }
                else {
                    m_pMyheroList[_index].SetHeroLife(_statBean.hp, _statBean.maxHp);
                }
            }
        }
        else
        {
            CraftHeroStatBean _statBean = null;
            for (int _index = 0; _index < m_pEnemyheroList.Count; _index++)
            {
                _statBean = _heroleftHpInfo.Get(m_pEnemyheroList[_index].Player_id);
                if (_statBean == null)
                {
                    m_pEnemyheroList[_index].SetHeroDie();
                }
                else {
                    m_pEnemyheroList[_index].SetHeroLife(_statBean.hp, _statBean.maxHp);
                }
                
            }
        }
    }



	/// <summary>
	/// 创建敌方英雄列表
	/// </summary>
	private void CreateEnemyHeroItem()
	{
        if (Singleton<SecretCore>.Instance.craftMatchInfo.match_player.Count <= 0)
        {
            return;
        }

        BeanCraftMatchPlayer _matchplayer = null;

        for (int _index = 0; _index < Singleton<SecretCore>.Instance.craftMatchInfo.match_player.Count; _index++)
        {
            
            // The enemy entry is the match player whose id equals CraftManager's EnemyPlayerId. As
            // above, the last matching entry wins.
            if (Singleton<SecretCore>.Instance.craftMatchInfo.match_player[_index].player_id == SingletonUnity<CraftManager>.Instance.EnemyPlayerId)
            {
                

                _matchplayer = Singleton<SecretCore>.Instance.craftMatchInfo.match_player[_index];
            }
        }

        if (_matchplayer == null)
        {
            return;
        }

        for (int _index = 0; _index < _matchplayer.heros.Count; _index++)
		{
			GodsWarBattleResultHeroItem item = Instantiate(heroitem) as GodsWarBattleResultHeroItem;
			
			item.transform.parent = m_pEnemyHeroGrid.transform;
			
			item.transform.localScale = Vector3.one;

            item.gameObject.SetActive(true);

            item.ChangeData(_matchplayer.heros[_index]);

            m_pEnemyheroList.Add(item);
		}
        
        m_pEnemyHeroGrid.Reposition();

        SetHeroItemData(_matchplayer);
	}

    /// <summary>
    /// 清除英雄列表
    /// </summary>
    private void ClearHeroItem()
    {
        // Both lists are emptied after their objects are destroyed, so a later enable does not
        // touch destroyed items.
        for (int i = 0; i < m_pMyheroList.Count; i++)
        {
            Destroy(m_pMyheroList[i].gameObject);
        }
        m_pMyheroList.Clear();
        for (int i = 0; i < m_pEnemyheroList.Count; i++)
        { 
            Destroy(m_pEnemyheroList[i].gameObject);
        }
        m_pEnemyheroList.Clear();
    }

	/// <summary>
	/// 初始化
	/// </summary>
    private void Init()
    {
        if (battleFinish == null)
        {
            return;
        }

        if (battleFinish.is_win)
        {
            m_pWinorLoser.spriteName = "win_en";
        }
        else
        {
            m_pWinorLoser.spriteName = "lose_en";
        }

        // The player's icon id is stored as a string and parsed, so non-numeric text makes
        // int.Parse throw. As with hero items, ids below 1000 use the head circle table. The
        // sprite name gets a "C" prefix in front of the table's icon name.
        if (int.Parse(NetData.mPlayerData.mIcon) < 1000)
        {
            m_pIcon.spriteName = "C" + CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(int.Parse(NetData.mPlayerData.mIcon)).iconName;
        }
        else 
        {
            m_pIcon.spriteName = "C" + CTable<int, HeroModel, HeroList>.Find(int.Parse(NetData.mPlayerData.mIcon)).icon;
        }

        m_pHeadFrame.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(NetData.mPlayerData.mHeadFrame).icon_name; 
        m_pName.text = NetData.mPlayerData.mName;
        m_pLevel.text = battleFinish.level.ToString();
        for (int i = 0; i < m_pStarList.Count; i++)
        {
            // Slots below battleFinish.star get one sprite name and the rest get another. For
            // example, star = 2 over five slots gives two of the first and three of the second.
            if (i < battleFinish.star)
            {
                m_pStarList[i].spriteName = "star ";
            }
            else
            {
                m_pStarList[i].spriteName = "star dii";
            }
        }
        //  0:排名无升降 1：升 2：降'

        switch (battleFinish.up_down)
        {
            case 0:

                if (m_pStarChange.gameObject.activeSelf)
                {
                    m_pStarChange.gameObject.SetActive(false);
                }
                break;

            case 1:

                if (!m_pStarChange.gameObject.activeSelf)
                {
                    m_pStarChange.gameObject.SetActive(true);
                }
                m_pStarChange.spriteName = "zengjiajifeng";
                break;

            case 2:

                if (!m_pStarChange.gameObject.activeSelf)
                {
                    m_pStarChange.gameObject.SetActive(true);
                }
                m_pStarChange.spriteName = "jianshaojifeng";
                break;
        }

        // Both lists are built from SecretCore's craftMatchInfo, so it must be filled before the
        // panel is enabled.
        CreateMyHeroItem();
        CreateEnemyHeroItem();
    }

    /// <summary>
    /// 下一步
    /// </summary>
    /// <param name="target"></param>
    public void BtnNext_OnClickHandler(GameObject target)
    {
        Singleton<GameStatus>.Instance.Go(PartType.Lobby);
        // Runs after the state switch so that assets no longer referenced can be freed.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 点击数据按钮
    /// </summary>
    /// <param name="target"></param>
    private void BtnData_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        if (null == m_pPvpInjuryDataPanel)
        {
            return;
        }
        // The data panel is activated before its tween and data calls run.
        m_pPvpInjuryDataPanel.gameObject.SetActive(true);
        m_pPvpInjuryDataPanel.OpenTween(0f, 1f, 0.25f);
        m_pPvpInjuryDataPanel.ChangeGodsWarData();
    }
}
