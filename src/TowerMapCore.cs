/*
 * Holds the sky-tower state between server messages: the current floor, the player's chosen
 * formation, each hero's carried-over HP and energy, and the enemy lineups for this floor and the
 * next. An open-tower reply rebuilds these, and formation edits then change the lineup. Starting a
 * battle copies the lineup into PlayerList and loads the battle scene. Ending it reports remaining
 * HP or energy, and the end reply shows the result panel, may request the floor box, and returns
 * to the lobby. A box reply shows rewards and then moves to the next floor. TowerCore reads the
 * enemy and player lists from here.
 */
using System;
using System.Collections.Generic;
using game.module.battle;
using game.module.question;
using UnityEngine;

public class TowerMapCore : Singleton<TowerMapCore>
{
    /// <summary>
    /// 当前塔层数
    /// </summary>
    public int CurrentTower = 1;

    /// <summary>
    /// 当前领取奖励塔层数
    /// </summary>
    public int CurrentAwardTowerNumber = 1;

    /// <summary>
    /// 塔层数上限
    /// </summary>
    int _maxTower = -1;

    /// <summary>
    /// 玩家战斗阵容
    /// </summary>
    List<HeroCore> _TowerFormationList = new List<HeroCore>();

    /// <summary>
    /// 游戏开始后的英雄血量和能量值
    /// </summary>
    List<IOHeroCost> _IOHeroCostList = new List<IOHeroCost>();

    /// <summary>
    /// 本层敌方HeroCore列表
    /// </summary>
    List<HeroCore> _CurTowerEnemyList = new List<HeroCore>();

    /// <summary>
    /// 下层敌方HeroCore列表
    /// </summary>
    List<HeroCore> _NextTowerEnemyList = new List<HeroCore>();

    public TowerStatusType TowerStatusType;

    public bool IsMaxTower
    {
        get
        {
            // True only after every floor has been cleared. For example, with 15 rows and floor 15
            // cleared, CurrentTower is 16, so the result is true.
            if (CurrentTower > MaxTower)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 当前天空塔最高层数
    /// </summary>
    public int MaxTower
    {
        get
        {
            if (_maxTower == -1)
            {
                // Read once from the table and reused on later calls.
                _maxTower = CTable<int, TowerModel, TowerList>.list.Count;
            }
            return _maxTower;
        }
    }

    
    #region 事件处理

    /// <summary>
    /// 发送打开天空塔协议(进入界面时中发送)
    /// </summary>
    public void SendC2SOpenTowerMsg()
    {
        C2SOpenTower msg = new C2SOpenTower();
        Messenger<C2SOpenTower>.Invoke(ClientNetEvent.C2SOpenTower.ToString(), msg);
    }

    /// <summary>
    /// 接收打开天空塔协议,设置界面层数信息
    /// </summary>
    /// <param name="msg"></param>
    public void ReceiveS2COpenTower(S2COpenTower msg)
    {
        s2cOpenTower = msg;
        // For example, a cleared floor of 4 makes the current floor 5.
        CurrentTower = s2cOpenTower.floor + 1;
        _IOHeroCostList.Clear();
        // The cost list must be filled before UpdateFormationData, which looks each formation hero
        // up in it.
        _IOHeroCostList.AddRange(s2cOpenTower.hero_cost);
        UpdateFormationData();
        // Enemy lists are rebuilt only while a floor remains; past the top floor they keep their
        // old contents.
        if (CurrentTower <= MaxTower)
        {
            current_name = s2cOpenTower.enemy_info.name;
            UpdateEnemyList(s2cOpenTower.enemy_info, _CurTowerEnemyList);
            // With no next enemy, the next-floor list is left as it was rather than cleared.
            if (s2cOpenTower.next_enemy_info != null)
            {
                next_name = s2cOpenTower.next_enemy_info.name;
                UpdateEnemyList(s2cOpenTower.next_enemy_info, _NextTowerEnemyList);
            }
        }
        // defaultList is rebuilt from the server's last selected hero ids on every open.
        defaultList.Clear();
        for (int i = 0; i < msg.selected_hero.Count; i++)
        {
            defaultList.Add(msg.selected_hero[i]);
        }
        Messenger.Invoke(TowerChannel.Get("UpdateTowerData"));
    }

    /// <summary>
    /// 发送重置天空塔协议
    /// </summary>
    public void SendResetTowerMsg()
    {
        C2SResetTower msg = new C2SResetTower();
        Messenger<C2SResetTower>.Invoke(ClientNetEvent.C2SResetTower.ToString(), msg);
    }

    /// <summary>
    /// 接收重置天空塔协议
    /// </summary>
    /// <param name="msg"></param>
    public void ReceiveS2CResetTower(S2CResetTower msg)
    {
        // Resets the cached open reply to floor 0, so CurrentTower becomes 1 and every
        // carried-over HP, energy and formation entry is dropped.
        s2cOpenTower.floor = 0;
        s2cOpenTower.hero_cost.Clear();
        _IOHeroCostList.Clear();
        _TowerFormationList.Clear();
        CurrentTower = s2cOpenTower.floor + 1;
        if (CurrentTower <= MaxTower)
        {
            s2cOpenTower.enemy_info = msg.enemy_info;
            UpdateEnemyList(msg.enemy_info, _CurTowerEnemyList);
            if (msg.next_enemy_info != null)
            {
                s2cOpenTower.next_enemy_info = msg.next_enemy_info;
                UpdateEnemyList(msg.next_enemy_info, _NextTowerEnemyList);
            }
        }
        // Re-enters the tower map part so the UI is rebuilt from the reset state.
        Singleton<GameStatus>.Instance.Go(PartType.TowerMap);
    }

    /// <summary>
    /// 更新敌人信息数据(将解析后的IOTowerEnemry更新到相应的HeroCore列表中)
    /// </summary>
    /// <param name="ioTowerEnemy"></param>
    public void UpdateEnemyList(IOTowerEnemy ioTowerEnemy, List<HeroCore> targetList)
    {
        // A null lineup returns before Clear, so the target list keeps its previous enemies.
        if (ioTowerEnemy == null)
        {
            return;
        }
        targetList.Clear();
        if (ioTowerEnemy.enemy_type == ENEMY_TYPE.ENEMY_TYPE_PLAYER)
        {
            for (int i = 0; i < ioTowerEnemy.player_lineup.Count; i++)
            {
                IOLineupHero IOLineupHero = ioTowerEnemy.player_lineup[i];
                // A player-type enemy is rebuilt from its lineup data, including the HP and energy
                // left from earlier fights, then marked as an enemy avatar.
                HeroCore heroCore = new HeroCore(IOLineupHero.hero_tpl_id, IOLineupHero.hero_level, IOLineupHero.star_count, IOLineupHero.advance_grade, IOLineupHero.left_hp, IOLineupHero.left_energy, IOLineupHero.equip_info, IOLineupHero.skill_level, false, true);
                heroCore.avatarType = AvatarType.ENEMY;
                heroCore.mRuneAttributes.Clear();
                if (IOLineupHero.rune_info.Count > 0)
                {
                    int addition = 0;
                    int addBuffId = 0;

                    // Rune bonuses are summed per buff id across all runes and all '-'-separated
                    // parts of each rune's function text. For example, two parts each giving +10
                    // to buff 5 leave mRuneAttributes[5] at 20.
                    for (int k = 0; k < IOLineupHero.rune_info.Count; k++)
                    {
                        ItemsModel rModel = CTable<int, ItemsModel, ItemsList>.Find(IOLineupHero.rune_info[k]);

                        string[] buffArr = rModel.function.Split('-');
                        for (int j = 0; j < buffArr.Length; j++)
                        {
                            heroCore.GetAttributeAddition(rModel, buffArr[j], out addition, out addBuffId);
                            if (heroCore.mRuneAttributes.ContainsKey(addBuffId))
                            {
                                heroCore.mRuneAttributes[addBuffId] += addition;
                            }
                            else
                            {
                                heroCore.mRuneAttributes.Add(addBuffId, addition);
                            }
                        }
                    }
                }
                targetList.Add(heroCore);
            }
        }
        else
        {
            for (int i = 0; i < ioTowerEnemy.robot_lineup.Count; i++)
            {
                IOLineupRobot IOLineupRobot = ioTowerEnemy.robot_lineup[i];
                HeroCore heroCore = new HeroCore();
                // Robot enemies are built only from a monster id plus leftover HP and energy.
                heroCore.InitMonsterData(IOLineupRobot.monster_id, IOLineupRobot.left_hp, IOLineupRobot.left_energy);
                targetList.Add(heroCore);
            }
        }
    }

    /// <summary>
    /// 更新阵容以及服务器最大数量(这里只管理玩家阵容，敌方阵容直接更新Heroore列表)
    /// </summary>
    /// <param name="heroCore">英雄</param>
    /// <param name="isFormationUp">是上阵还是下阵:true 上阵，false 下阵</param>
    /// <returns></returns>
    public bool UpdateFormation(HeroCore heroCore, bool isFormationUp)
    {
        if (isFormationUp)
        {
            // Heroes are unique by mProtoId; adding a hero already present changes nothing and
            // returns false.
            if (GetExistInFormation(heroCore.mProtoId))             //阵容已存在
            {
                return false;
            }
            else
            {
                _TowerFormationList.Add(heroCore);
                //排序
                _TowerFormationList = GameAssistManager.HeroListSortToFormation(_TowerFormationList);
                Messenger<int, bool>.Invoke(TowerChannel.Get("UpdateFormation"), heroCore.mProtoId, true);
                return true;
            }
        }
        else
        {
            // Removes the first match found scanning from the end, broadcasts the change, and
            // returns. It returns false if the hero is not in the formation.
            for (int i = _TowerFormationList.Count - 1; i >= 0; i--)
            {
                if (_TowerFormationList[i].mProtoId == heroCore.mProtoId)
                {
                    _TowerFormationList.Remove(_TowerFormationList[i]);
                    Messenger<int, bool>.Invoke(TowerChannel.Get("UpdateFormation"), heroCore.mProtoId, false);
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 更新玩家阵容数据
    /// </summary>
    public void UpdateFormationData()
    {
        // Scans backwards so RemoveAt does not skip the element after a removed one.
        for (int i = _TowerFormationList.Count - 1; i >= 0; i--)
        {
            HeroCore heroCore = _TowerFormationList[i];
            IOHeroCost ioHeroCost = GetIOHeroCost(heroCore.mProtoId);
            if (ioHeroCost != null)
            {
                // Heroes the server reports at 0 HP or less leave the formation. Heroes with no
                // cost entry keep their current attributes.
                if (ioHeroCost.left_hp <= 0)
                {
                    _TowerFormationList.RemoveAt(i);
                }
                else
                {
                    // left_hp is in thousandths of max HP. For example, 500 with HpMax 2000 gives
                    // 1000 HP.
                    heroCore.attribute[AttributeType.Hp] = ioHeroCost.left_hp * heroCore.attribute[AttributeType.HpMax] / 1000f;
                    heroCore.attribute[AttributeType.Energy] = ioHeroCost.left_energy;
                }
            }
        }
    }

    /// <summary>
    /// 根据id查找是否存在当前阵容里
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool GetExistInFormation(int id)
    {
        for (int i = 0; i < _TowerFormationList.Count; i++)
        {
            if (_TowerFormationList[i].mProtoId == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 根据ID查找IOHeroCost
    /// </summary>
    /// <param name="heroId"></param>
    /// <returns></returns>
    public IOHeroCost GetIOHeroCost(int heroId)
    {
        for (int i = 0; i < _IOHeroCostList.Count; i++)
        {
            IOHeroCost cost = _IOHeroCostList[i];
            if (cost.hero_tpl_id == heroId)
            {
                return cost;
            }
        }
        return null;
    }
    #endregion
    #region 请求和接受开始设置战斗,结算数据

    public void SendC2SStartBattleTower()
    {
        // The battle runs on clones, so the formation objects keep their pre-battle HP and energy.
        SetPlayerList(_TowerFormationList);
        C2SStartBattleTower msg = new C2SStartBattleTower();
        for (int i = 0; i < PlayerList.Count; i++)
        {
            msg.selected_hero.Add(PlayerList[i].heroModel.id);
        }

        msg.battle_force = Singleton<SelectHeroCore>.Instance.battleForce;
        Messenger<C2SStartBattleTower>.Invoke(ClientNetEvent.C2SStartBattleTower.ToString(), msg);
    }

    public void ReceiveS2CStartBattleTower(S2CStartBattleTower msg)
    {
        // Rewards are stored for the battle flow; the player hero ids, the battle token and the
        // enemy list go to LongExistManager, which survives the scene load.
        rewards = msg.reward_item;
        List<int> heroIdList = new List<int>();
        for (int i = 0; i < PlayerList.Count; i++)
        {
            heroIdList.Add(PlayerList[i].heroModel.id);
        }
        SingletonUnity<LongExistManager>.Instance.setHeroIds(heroIdList);
        SingletonUnity<LongExistManager>.Instance.T = msg.t;
        // The enemy list is passed by reference, not copied.
        SingletonUnity<LongExistManager>.Instance.EnemyList = _CurTowerEnemyList;
        // Pushes the battle map onto the back stack before all UI is closed and the battle scene
        // is loaded.
        Singleton<BacktrackManager>.Instance.AddStack(PartType.OrcBattleMap);
        UIManager.mInstance.CloseAll();
        ApplicationHelper.LoadLevel("dynamicLoad");
        SingletonUnity<LongExistManager>.Instance.setSceneId(105);
    }

    public void SendC2SOpenTowerBox(bool forceSendMsg = false)
    {
        // Skips the request when the box for this floor is already claimed, unless the caller
        // forces it, as the end-battle reply does after a win.
        if (s2cOpenTower.is_get_box && !forceSendMsg)
        {
            return;
        }
        C2SOpenTowerBox msg = new C2SOpenTowerBox();
        Messenger<C2SOpenTowerBox>.Invoke(ClientNetEvent.C2SOpenTowerBox.ToString(), msg);
    }

    public void ReceiveS2COpenTowerBox(S2COpenTowerBox msg)
    {
        // Kept so that OnGoNextTowerHandler can read the next enemies after the award panel
        // closes.
        _S2COpenTowerBox = msg;

        // With no rewards, no panel is shown, so OnGoNextTowerHandler is not called from here.
        if (msg.reward_item.Count > 0)              //有奖励
        {
            AwardListPanel.Instance.Show(GetItemStructList(msg.reward_item), OnGoNextTowerHandler);
        }
    }

    public void OnGoNextTowerHandler()
    {
        if (CurrentTower < 15)
        {
            // Enemy lists are pre-filled from the box reply. The open-tower request sent next
            // rebuilds the whole state from the server anyway.
            UpdateEnemyList(_S2COpenTowerBox.enemy_info, _CurTowerEnemyList);
            if (_S2COpenTowerBox.next_enemy_info != null)
            {
                UpdateEnemyList(_S2COpenTowerBox.next_enemy_info, _NextTowerEnemyList);
            }
        }
        SendC2SOpenTowerMsg();
        Messenger.Invoke(TowerChannel.Get("UpdateFloor"));
    }

    List<ItemStruct> GetItemStructList(List<ProtoItemInfoRaw> itemList)
    {
        List<ItemStruct> list = new List<ItemStruct>();
        for (int i = 0; i < itemList.Count; i++)
        {
            list.Add(new ItemStruct(itemList[i].template_id, itemList[i].count));
        }
        return list;
    }

    #endregion

    public S2COpenTower s2cOpenTower;
    public List<ProtoItemInfoRaw> rewards;
    public string current_name;
    public string next_name;

    public List<HeroCore> PlayerList = new List<HeroCore>();
    public List<int> defaultList = new List<int>();
    public bool openAward = false;										//是否打开领取奖励 

    public List<HeroCore> TowerFormationList
    {
        get { return _TowerFormationList; }
    }
    public List<HeroCore> CurTowerEnemyList
    {
        get { return _CurTowerEnemyList; }
    }
    public List<HeroCore> NextTowerEnemyList
    {
        get { return _NextTowerEnemyList; }
    }

    public void SetPlayerList(List<HeroCore> heroCoreList)
    {
        PlayerList.Clear();
        for (int i = 0; i < heroCoreList.Count; i++)
        {
            // Each hero is cloned from the player's own data by proto id, then given the formation
            // hero's current HP and energy so that carried-over damage persists.
            HeroCore newHero = Singleton<PlayerCore>.Instance.CloneHero(heroCoreList[i].mProtoId);
            newHero.attribute[AttributeType.Hp] = heroCoreList[i].attribute[AttributeType.Hp];
            newHero.attribute[AttributeType.Energy] = heroCoreList[i].attribute[AttributeType.Energy];
            PlayerList.Add(newHero);
        }
    }

    public void SendEndBattle(bool isWin, int quitID = 0)
    {
        C2SEndBattleTower msg = new C2SEndBattleTower();
        msg.is_win = isWin;

        IOTowerEnemy enemy = s2cOpenTower.enemy_info;
        // A win reports each player hero's remaining HP and energy, floored to integers, as read
        // from the live battle heroes.
        if (isWin)
        {
            _BattleResultType = BattleResultType.Win;
            Dictionary<int, HeroCore> heroDic = Singleton<SearchManager>.Instance.GetHero(AvatarType.PLAYER);
            // Scans backwards because dead heroes are removed from PlayerList inside the loop.
            for (int i = PlayerList.Count - 1; i > -1; i--)
            {
                IOHeroCost cost = new IOHeroCost();
                int templateId = PlayerList[i].heroModel.id;
                cost.hero_tpl_id = templateId;
                if (heroDic.ContainsKey(templateId))
                {
                    HeroCore heroCore = heroDic[templateId];
                    if (heroCore != null)
                    {
                        cost.left_hp = Mathf.FloorToInt(heroCore.attribute[AttributeType.Hp]);
                        cost.left_energy = Mathf.FloorToInt(heroCore.attribute[AttributeType.Energy]);
                    }
                    // A hero not found in the battle lookup is kept, and its cost is still sent
                    // with only its template id set.
                    if (cost.left_hp <= 0)
                    {
                        PlayerList.RemoveAt(i);
                    }
                }
                msg.hero_cost.Add(cost);
            }
            // The win message is sent here, with is_interrupt set, and the method returns.
            msg.is_interrupt = quitID;
            Messenger<C2SEndBattleTower>.Invoke(ClientNetEvent.C2SEndBattleTower.ToString(), msg);
            return;
        }
        else
        {
            // A quitID of -1 sends a bare message: there are no enemy costs, and _BattleResultType
            // is left unchanged.
            if (quitID != -1)
            {
                _BattleResultType = BattleResultType.Fail;
                Dictionary<int, HeroCore> heroDic = Singleton<SearchManager>.Instance.GetHero(AvatarType.ENEMY);
                // A loss reports each current-floor enemy's remaining HP and energy so the server
                // can keep that damage for the next attempt.
                for (int i = 0; i < _CurTowerEnemyList.Count; i++)
                {
                    IOHeroCost cost = new IOHeroCost();
                    int templateId = _CurTowerEnemyList[i].heroModel.id;
                    cost.hero_tpl_id = templateId;
                    if (heroDic.ContainsKey(templateId))
                    {
                        HeroCore heroCore = heroDic[templateId];
                        if (heroCore != null)
                        {
                            cost.left_hp = Mathf.FloorToInt(heroCore.attribute[AttributeType.Hp]);
                            cost.left_energy = Mathf.FloorToInt(heroCore.attribute[AttributeType.Energy]);
                        }
                    }
                    msg.enemy_cost.Add(cost);
                }
            }
        }
        // quitID is sent as is_interrupt. The end reply checks for -1 to go straight to the lobby.
        msg.is_interrupt = quitID;
        Messenger<C2SEndBattleTower>.Invoke(ClientNetEvent.C2SEndBattleTower.ToString(), msg);
    }
    /// <summary>
    /// 时间到了
    /// </summary>
    public void SendTimeOut()
    {
        // A timeout is sent as a win with the result type set to Tie. is_interrupt is not set on
        // this path.
        _BattleResultType = BattleResultType.Tie;

        C2SEndBattleTower msg = new C2SEndBattleTower();
        msg.is_win = true;

        IOTowerEnemy enemy = s2cOpenTower.enemy_info;

        Dictionary<int, HeroCore> heroDic = Singleton<SearchManager>.Instance.GetHero(AvatarType.PLAYER);

        for (int i = PlayerList.Count - 1; i > -1; i--)
        {
            IOHeroCost cost = new IOHeroCost();
            int templateId = PlayerList[i].heroModel.id;
            cost.hero_tpl_id = templateId;

            if (heroDic.ContainsKey(templateId))
            {
                HeroCore heroCore = heroDic[templateId];
                if (heroCore != null)
                {
                    // Every player hero found in the battle is reported at zero HP and energy, and
                    // is then removed from PlayerList below.
                    cost.left_hp = 0;                                                               //时间到了默认输了
                    cost.left_energy = 0;
                }
                if (cost.left_hp <= 0)
                {
                    PlayerList.RemoveAt(i);
                }
            }

            msg.hero_cost.Add(cost);
        }

        Messenger<C2SEndBattleTower>.Invoke(ClientNetEvent.C2SEndBattleTower.ToString(), msg);
    }

    public void ReceiveS2CEndBattleTower(S2CEndBattleTower msg)
    {
        // Abandoned battles skip the result panel and the box request.
        if (msg.is_interrupt == -1)                                             //放弃了战斗
        {
            go2Lobby();
            return;
        }
        // After a win with no box award in the reply, the box is requested with force, so the
        // is_get_box flag from the earlier open cannot block it.
        if (!msg.hasBoxAward && _BattleResultType == BattleResultType.Win)
        {
            SendC2SOpenTowerBox(true);
        }
        CurrentAwardTowerNumber = msg.next_floor;
        // Also writes the post-battle HP and energy of each formation hero into
        // PlayerCore.heroDic.
        List<HeroCore> playerList = getPlayerList();
        BattleResultPanel.Instance.Show(BattleType.SkyTower, _BattleResultType, playerList, GetBattleAwardList(msg.reward_item), go2Lobby, -1);
    }

    void go2Lobby()
    {
        Singleton<GameStatus>.Instance.Go(PartType.Lobby);
        // Unity unloads assets that are no longer referenced once the battle scene is left.
        Resources.UnloadUnusedAssets();
    }

    List<HeroCore> getPlayerList()
    {
        List< HeroCore> retList = new List<HeroCore>();
        // Returns fresh clones for the result panel, while separate HeroCore objects carrying the
        // end-of-battle state go into heroDic.
        foreach (HeroCore core in _TowerFormationList )
        {
            int id = core.mProtoId;
            HeroCore dupHeroCore = Singleton<PlayerCore>.Instance.CloneHero(id);
            dupHeroCore.mProtoId = id;
            retList.Add(dupHeroCore);

            //update player hero state
            HeroCore heroCore = new HeroCore();
            float hpRatio = 0;
            int posValue = 0;
            if (SingletonUnity<LongExistManager>.Instance.endHeroInfoMap.ContainsKey(id))
            {
                // HP becomes thousandths of max HP, then is scaled back by the formation hero's
                // HpMax. For example, 300 of 1200 gives 250, and with HpMax 2000 the result is
                // 500. A hero missing from the map gets 0 HP and 0 energy.
                hpRatio = SingletonUnity<LongExistManager>.Instance.endHeroInfoMap[id].hp * 1000 / SingletonUnity<LongExistManager>.Instance.endHeroInfoMap[id].maxHp;
                posValue = SingletonUnity<LongExistManager>.Instance.endHeroInfoMap[id].sp;
            }
            heroCore.attribute[AttributeType.Hp] = hpRatio * core.attribute[AttributeType.HpMax] / 1000;
            heroCore.attribute[AttributeType.Energy] = posValue;

            heroCore.mProtoId = id;
            Singleton<PlayerCore>.Instance.heroDic.Add(id, heroCore);            

        }

        return retList;
    }

    List<ItemStruct> GetBattleAwardList(List<ProtoItemInfoRaw> itemList)
    {
        List<ItemStruct> list = new List<ItemStruct>();
        for (int i = 0; i < itemList.Count; i++)
        {
            list.Add(new ItemStruct(itemList[i].template_id, itemList[i].count));
        }
        return list;
    }

    /// <summary>
    /// Set when the end or timeout message is sent, and read when the end reply arrives.
    /// </summary>
    public BattleResultType _BattleResultType = BattleResultType.Win;

    private S2COpenTowerBox _S2COpenTowerBox;
}
