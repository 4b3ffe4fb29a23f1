/*
 * Holds the shared battle state: the two hero rosters, the auto-skill flag and the settings row
 * for the current game status. Setup code such as BattleGuideCore and BossBattleCore passes lists
 * to SetMonster and SetPlayer, which keep the same list objects and sort them in place. GetMonster
 * and GetPlayer then spawn one avatar per roster entry at formation points, give each the caller's
 * team, and return the spawned ids. The Set methods must therefore run before the Get methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleCore : Singleton<BattleCore>
{
    public int monstercount;
    private int heroCount;
    public int currentNumber;   //current hero number
    public bool isAuto;
    /// <summary>
    /// Holds the caller's list object, not a copy, so sorting here also reorders the list the setup
    /// core still holds.
    /// </summary>
    public List<HeroCore> monsterList;
    public List<HeroCore> playerList;
    public BattleSettingModel settings;

    public BattleCore()
    {

    }

    public bool SetAutoSkill()
    {
        // Each call flips the flag and returns the new value, so two calls restore the starting
        // state.
        isAuto = !isAuto;
        return isAuto;
    }

    public BattleSettingModel InitSetting()   //在战斗开始初始化显示图标
    {
        // The settings table is keyed by the numeric value of the current game status.
        int _configId = (int)Singleton<GameStatus>.Instance.Status;
        settings = CTable<int, BattleSettingModel, BattleSettingList>.Find(_configId);
		// Status 15 forces auto_battle to 3 on stages without 3 stars. The row is a struct, so
		// only this copy changes, not the cached table row.
		if (_configId == 15 && Singleton<WorldCore>.Instance.GetStageInfo().Stars != 3) {
						settings.auto_battle = 3;
		}
        // A row with id 0 counts as not found. The error is logged, but that row is still stored
        // in settings and returned.
        if (settings.id == 0)
        {
            Debug.LogError("lose status in table or error status, data is:" + _configId);
        }
        return settings;

    }

    public void SetMonster(List<HeroCore> _monsters)
    {
        monsterList = _monsters;
        // Sorts ascending by minrange, so the shortest-range hero comes first. List.Sort is not
        // stable, so heroes with equal minrange may swap places.
        monsterList.Sort(delegate(HeroCore small, HeroCore big)
        {
            return small.heroModel.minrange.CompareTo(big.heroModel.minrange);
        });
    }
    public void SetPlayer(List<HeroCore> _players)
    {
        playerList = _players;
        playerList.Sort(delegate(HeroCore small, HeroCore big)
        {
            return small.heroModel.minrange.CompareTo(big.heroModel.minrange);
        });
    }


    public List<int> GetMonster(PointModel _pointModel, TeamBase team)
    {
        List<int> _monsterIdList = new List<int>();
        // Spawn position i is paired with monsterList[i], so QueueFight has to return at least as
        // many points as there are monsters.
        List<PointModel> _points = Formation.QueueFight(monsterList, _pointModel, -5f);
        for (int i = 0; i < monsterList.Count; i++)
        {
            int _monsterId = Singleton<PlayerCore>.Instance.Create(monsterList[i], _points[i].position, AvatarType.ENEMY, _pointModel.position);
            AvatarBase _monster = Singleton<PlayerCore>.instance.Find(_monsterId);
            // Create returns only an id, so the avatar is looked up by that id before its team is
            // set.
            _monster.team = team;
            _monsterIdList.Add(_monsterId);
        }
        return _monsterIdList;
    }

    /// <summary>
    /// 获取出生的单位id列表
    /// </summary>
    /// <param name="_pointModel">出生点</param>
    /// <param name="team">队伍</param>
    /// <returns></returns>
    public List<int> GetPlayer(PointModel _pointModel, TeamBase team)
    {
        List<int> _playerIdList = new List<int>();     //返回出生人物的ID
        // Spawning runs from the last point to the first, so this list collects ids in reverse.
        // The second loop flips them back. Example with three heroes: spawn order 2,1,0 gives
        // [id2,id1,id0], and the method returns [id0,id1,id2], in playerList order.
        List<int> _playerIdList2 = new List<int>();    //reverse方法必须先返回一个列表，再赋值给List
        List<PointModel> _points = Formation.QueueFight(playerList, _pointModel, 1f);
        // The loop is bounded by the point count but also indexes playerList, so both lists must
        // be the same length.
        for (int i = _points.Count - 1; i >= 0; i--)
        {
            int _playerId = Singleton<PlayerCore>.Instance.Create(playerList[i], _points[i].position, AvatarType.PLAYER, _pointModel.position);
            AvatarBase _player = Singleton<PlayerCore>.instance.Find(_playerId);
            _player.team = team;
            _playerIdList2.Add(_playerId);

            //根据英雄类型增加相应表现
            HeroCore hero = playerList[i];
            // Only in the BossGuide status does each player avatar get a BuffGuideAddEnergy
            // component, timed from its hero's monsterModel.hero value.
            if (Singleton<GameStatus>.instance.Status == PartType.BossGuide )
            {
                BuffGuideAddEnergy addEnergy = _player.gameObject.AddComponent<BuffGuideAddEnergy>();
                addEnergy.SetTime(hero.monsterModel.hero);
            }
        }
        for (int i = _playerIdList2.Count - 1; i >= 0; i--)
        {
            _playerIdList.Add(_playerIdList2[i]);
        }

        return _playerIdList;
    }

    public WayInfo GetWay()
    {
        // Searches the scene by name on every call, so an object named WayInfo that carries a
        // WayInfo component must exist in the loaded scene.
        return GameObject.Find("WayInfo").GetComponent<WayInfo>();
    }
}





/// <summary>
/// Plain option holder: auto skill defaults to off and pause defaults to enabled.
/// </summary>
public class BattleSetting
{
    public bool isAutoSkill;
    public bool openPause = true;
}
