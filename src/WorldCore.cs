/*
 * Tracks campaign progress through worlds, chapters and stages, and turns it into server requests
 * and scene changes. World data is built lazily from the world table, then patched by map-list
 * replies through ChangeChapterData, ChangeChapterList and ChangeStageList. Two cursors coexist:
 * the Selected indices follow the player's choice, while the private _cur indices are copied from
 * the start-battle reply and drive the refresh and end-of-battle requests. A battle runs
 * SendStartBattle, then StartBattle loads the battle scene, SendEndBattle reports the result, and
 * UpdateEndStage updates progress before ShowWin or the fail panel appears. Stage ids pack type,
 * chapter number and stage number into their first five decimal digits.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.battle;
using game.module.question;

public class WorldCore : Singleton<WorldCore>
{
    /// <summary>
    /// Indices of the battle the server last started, set only by StartBattle; SendRefreshBattle
    /// and SendEndBattle read them, so they report that battle even if the selection has moved
    /// since.
    /// </summary>
    private int _curWorldIndex;
    private int _curChapterIndex;
    private int _curStageIndex;
    private int _curStageTypeIndex = 1;
    /// <summary>
    /// Selection set by callers and by SetStageLock; UpdateEndStage moves it to the finished stage
    /// and then on to the next one, and the parameterless getters below read it.
    /// </summary>
    public int SelectedWorldIndex;
    public int SelectedChapterIndex;
    public int SelectedStageIndex;
    /// <summary>
    /// Holds a StageType value as an int; SetStageLock fills it from the first digit of a stage id.
    /// </summary>
    public int SelectedStageTypeIndex = 1;
    public int SelectStageId;
    /// <summary>
    /// Set by UpdateEndStage when a win moves the next stage into a higher chapter, and cleared at
    /// the start of every end-of-stage update.
    /// </summary>
    public bool OpenNewChapter;
    /// <summary>
    /// Copied from the selection in UpdateEndStage after a win, before the selection moves on, so
    /// they keep the chapter just finished.
    /// </summary>
    public int OldWorldIndex;
    public int OldChapterIndex;
    public int OldTabMenuIndex;

    public S2CMapList mapList;

    /// <summary>
    /// Reward items from the start-battle reply; StartBattle converts them into _battleAwardList.
    /// </summary>
    public List<ProtoItemInfoRaw> CurrentRewardItemList;

    /// <summary>
    /// Rebuilt by StartBattle and shown by ShowWin, which first inserts the gold reward at the
    /// front when there is any.
    /// </summary>
    List<ItemStruct> _battleAwardList = new List<ItemStruct>();
    /// <summary>
    /// Last end-of-stage reply, kept for ShowWin because it runs after a timer delay.
    /// </summary>
    private S2CEndStage _s2cEndStage;
    List<WorldInfo> _worldList = new List<WorldInfo>();

    /// <summary>
    /// Hero ids overwritten both by MapDataTrace from the server map list and by the send methods
    /// with the heroes being sent.
    /// </summary>
    public List<int> selected_hero = new List<int>();

    public int[] SweepCountArr = new int[] { 1, 1, 1, 1 };

    /// <summary>
    /// Built on first read from the world table, one WorldInfo per row in table order, and cached
    /// after that; an empty world table leaves the cache empty, so the table is read again on each
    /// access.
    /// </summary>
    private List<WorldInfo> worldList
    {
        get
        {
            if (_worldList.Count > 0)
            {
                return _worldList;
            }

            var list = CTable<int, WorldModel, WorldList>.list;
            for (int i = 0; i < list.Count; i++)
            {
                _worldList.Add(new WorldInfo(list[i].id));
            }
            return _worldList;
        }
    }

    /*
     * 扫荡数
     * */
	public int sweepCount = 1;

    /// <summary>
    /// Furthest chapter and stage reached in normal and elite modes, as zero-based indices;
    /// ChangeChapterData derives them from the map list and UpdateEndStage raises them after wins
    /// further along.
    /// </summary>
    public int max_normal_chapter_index = 0;

    public int max_elite_chapter_index = 0;

    public int max_normal_stage_index = 0;

    public int max_elite_stage_index = 0;

    public BATTLE_SUMMARY_TYPE _battle_summary_type;

    /// <summary>
    /// Returns null for an index past the end; a negative index is not checked.
    /// </summary>
    public WorldInfo GetWorldInfo(int index)
    {
        if (index >= worldList.Count)
        {
            return null;
        }
        return worldList[index];
    }

    /// <summary>
    /// Uses the current selection; only upper bounds are checked, so the selected indices must not
    /// be negative.
    /// </summary>
    public MapPlusInfo GetMapPlusInfo()
    {
        if (SelectedWorldIndex >= worldList.Count || SelectedChapterIndex >= worldList[SelectedWorldIndex].MapList.Count)
        {
            return null;
        }
        return worldList[SelectedWorldIndex].MapList[SelectedChapterIndex];
    }

    /// <summary>
    /// Argument order is chapter index first, world index second; an out-of-range value on either
    /// side gives null.
    /// </summary>
    public MapPlusInfo GetMapPlusInfo(int mapPlusIndex, int worldIndex)
    {
        if (worldIndex >= worldList.Count || mapPlusIndex >= worldList[worldIndex].MapList.Count||
            worldIndex<0 || mapPlusIndex<0)
        {
            return null;
        }
        return worldList[worldIndex].MapList[mapPlusIndex];
    }

    /// <summary>
    /// Searches every chapter of every world in order and returns the first whose id matches, or
    /// null.
    /// </summary>
    public MapPlusInfo GetMapPlusInfo(int mapPlusId)
    {
        for (int i = 0; i < worldList.Count; i++)
        {
            WorldInfo worldInfo = worldList[i];
            for (int j = 0; j < worldInfo.MapList.Count; j++)
            {
                MapPlusInfo mapPlusInfo = worldInfo.MapList[j];
                if (mapPlusInfo.id == mapPlusId)
                {
                    return mapPlusInfo;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Requires the selected world and chapter to exist, since the chapter lookup's result is
    /// dereferenced directly.
    /// </summary>
    public MapInfo GetMapInfo()
    {
        MapPlusInfo mapPlusInfo = GetMapPlusInfo(SelectedChapterIndex, SelectedWorldIndex);

        MapInfo mapInfo = mapPlusInfo.GetMapInfo(SelectedStageTypeIndex);

        return mapInfo;
    }

    public MapInfo GetMapInfo(int stageTypeIndex)
    {
        MapPlusInfo mapPlusInfo = GetMapPlusInfo(SelectedChapterIndex, SelectedWorldIndex);

        MapInfo mapInfo = mapPlusInfo.GetMapInfo(stageTypeIndex);

        return mapInfo;
    }

    /// <summary>
    /// Decodes the stage id: 10203 gives stage type 1 and chapter index 1, and the world index is
    /// GetWorldId's result minus one.
    /// </summary>
    public MapInfo GetMapInfoById(int stageId)
    {
        int worldIndex = GetWorldId(stageId) - 1;
        int stetetype = int.Parse(stageId.ToString().Substring(0, 1)) ;
        int chapterIndex = int.Parse(stageId.ToString().Substring(1, 2)) - 1;
        int stageIndex = int.Parse(stageId.ToString().Substring(3, 2)) - 1;

        MapPlusInfo mapPlusInfo = GetMapPlusInfo(chapterIndex, worldIndex);

        MapInfo mapInfo = mapPlusInfo.GetMapInfo(stetetype);

        return mapInfo;
    }

    public StageInfo GetStageInfo()
    {
        return GetStageInfo(SelectedStageIndex) ;
    }

    /// <summary>
    /// Takes the stage index of the running battle but the world, chapter and type of the current
    /// selection.
    /// </summary>
    public StageInfo GetCurStageInfo()
    {
        return GetStageInfo(_curStageIndex) ;
    }

    /// <summary>
    /// Returns the final entry in the stage list for the given chapter and type, so that list must
    /// not be empty.
    /// </summary>
    public StageInfo GetLastStageInfo(int worldIndex,int chapterIndex,int stageTypeIndex)
    {
        MapPlusInfo mapPlusInfo = GetMapPlusInfo(chapterIndex, worldIndex);

        MapInfo mapInfo = mapPlusInfo.GetMapInfo(stageTypeIndex);

        StageInfo stageInfo = mapInfo.stageList[mapInfo.stageList.Count - 1];

        return stageInfo ;
    }

    /// <summary>
    /// A stage index past the end gives null; the selected chapter itself must exist.
    /// </summary>
    public StageInfo GetStageInfo(int stageIndex)
    {
        MapPlusInfo mapPlusInfo = GetMapPlusInfo(SelectedChapterIndex, SelectedWorldIndex);

        MapInfo mapInfo = mapPlusInfo.GetMapInfo(SelectedStageTypeIndex);

        if (stageIndex >= mapInfo.stageList.Count)
        {
            return null;
        }

        return mapInfo.GetStageInfo(stageIndex);

    }

    /// <summary>
    /// An id of 0 means no stage and gives null before any digits are parsed; any other id needs at
    /// least five digits or Substring throws.
    /// </summary>
    public StageInfo GetStageInfoById(int stageId)
    {
		if(stageId == 0)
		{
			return null;
		}
        int worldIndex = GetWorldId(stageId) - 1;
        int stetetype = int.Parse(stageId.ToString().Substring(0, 1));
        int chapterIndex = int.Parse(stageId.ToString().Substring(1, 2)) - 1;
        int stageIndex = int.Parse(stageId.ToString().Substring(3, 2)) - 1;

        MapPlusInfo mapPlusInfo = GetMapPlusInfo(chapterIndex, worldIndex);

        MapInfo mapInfo = mapPlusInfo.GetMapInfo(stetetype);

        if (stageIndex >= mapInfo.stageList.Count)
        {
            return null;
        }
        return mapInfo.GetStageInfo(stageIndex);
    }

    /// <summary>
    /// Points the selection at a stage id: with 10203 the type becomes 1, the chapter index 1 and
    /// the stage index 2, and the world index is GetWorldId's result minus one.
    /// </summary>
    public void SetStageLock(int stageId)
    {
        SelectedWorldIndex = GetWorldId(stageId) - 1;
        SelectedStageTypeIndex = int.Parse(stageId.ToString().Substring(0, 1));
        SelectedChapterIndex = int.Parse(stageId.ToString().Substring(1, 2)) - 1;
        SelectedStageIndex = int.Parse(stageId.ToString().Substring(3, 2)) - 1;

        SelectStageId = stageId;
    }

    /// <summary>
    /// Applies every map-list entry and notifies listeners, then changes scene: without a guild it
    /// loads dynamicLoad with scene id 106, unless a NewGuideGamePlay is running, in which case it
    /// stops after the notification; with a guild it goes to the lobby.
    /// </summary>
    public void UpdateMapList(S2CMapList _mapList)
    {
        mapList = _mapList;

        for (int i = 0; i < mapList.maps.Count; i++)
        {
            ChangeChapterData(mapList.maps[i]);
        }

        Messenger.Invoke(BattleMapChannel.Get("UpdateMapList"));

        if (NetData.mPlayerData.mGuildID == 0)
        {
            if (SingletonUnity<OrcBattleManager>.Instance != null)
            {
                if (SingletonUnity<OrcBattleManager>.Instance.GamePlay is NewGuideGamePlay)
                {
                    return;
                }
            }

            Singleton<TalkingDatamanager>.Instance.OnBeginTask("0");
            UIManager.mInstance.CloseAll();
            ApplicationHelper.LoadLevel("dynamicLoad");
            SingletonUnity<LongExistManager>.Instance.setSceneId(106);
        }
        else
        {
            Singleton<GameStatus>.Instance.Go(PartType.Lobby);
        }
    }

    /// <summary>
    /// Applies one stage type's map list. MapDataTrace runs first and also replaces selected_hero,
    /// and _curWorldIndex is reset to 0, so every record is applied to the first world.
    /// </summary>
    private void ChangeChapterData(IOMapList chapterData)
    {
        MapDataTrace(chapterData);

        _curWorldIndex = 0;

        ChangeChapterList(chapterData.chapter_record, (int)chapterData.stage_type);

        // Progress comes from the record lists: three chapter records whose last holds five stages
        // give max chapter index 2 and max stage index 4, while missing or empty lists give 0.
        if (chapterData.stage_type == game.module.battle.StageType.STAGE_TYPE_NORMAL)
        {
            if (chapterData.chapter_record == null || chapterData.chapter_record.Count == 0)
            {
                max_normal_chapter_index = 0;
                max_normal_stage_index = 0;
            }
            else
            {
                max_normal_chapter_index = chapterData.chapter_record.Count - 1;
                List<game.module.battle.IOStageRecord> stage_list = chapterData.chapter_record[chapterData.chapter_record.Count - 1].stage_list;
                if (stage_list == null || stage_list.Count == 0)
                {
                    max_normal_stage_index = 0;
                }
                else
                {
                    max_normal_stage_index = stage_list.Count - 1;
                }
            }
        }
        else if (chapterData.stage_type == game.module.battle.StageType.STAGE_TYPE_ELITE)
        {
            if (chapterData.chapter_record == null || chapterData.chapter_record.Count == 0)
            {
                max_elite_chapter_index = 0;
                max_elite_stage_index = 0;
            }
            else
            {
                max_elite_chapter_index = chapterData.chapter_record.Count - 1;
                List<game.module.battle.IOStageRecord> stage_list = chapterData.chapter_record[chapterData.chapter_record.Count - 1].stage_list;
                if (stage_list == null || stage_list.Count == 0)
                {
                    max_elite_stage_index = 0;
                }
                else
                {
                    max_elite_stage_index = stage_list.Count - 1;
                }
            }
        }

        // Runs after ChangeChapterList, so the Current state set here on the server's stage
        // replaces the Open state ChangeStageList gave it.
        MapPlusInfo mapPlusInfo = GetMapPlusInfo(chapterData.chapter_index, _curWorldIndex);

        if (mapPlusInfo == null)
        {
            return;
        }

        // A false flag leaves the chapter's state as it is rather than closing it.
        if (chapterData.current_chapter_open)
        {
            mapPlusInfo.state = ButtonStateType.Open;
        }

        MapInfo mapInfo = mapPlusInfo.GetMapInfo((int)chapterData.stage_type);

        StageInfo stageInfo = mapInfo.GetStageInfo(chapterData.stage_index);

        stageInfo.state = ButtonStateType.Current;
    }

    /// <summary>
    /// 关卡数据追踪
    /// </summary>
    private void MapDataTrace(IOMapList chapterData)
    {
        // Besides logging each chapter's box awards as a comma list and each stage record as
        // {index,star,attack_count,reset_count}, this copies the server's selected heroes into
        // selected_hero.
        Debug.Log("==========MapData==>Start==================================================================================");
        Debug.Log("ChangeChapterData,chapter_index:" + chapterData.chapter_index + ",stage_index:" + 
            chapterData.stage_index + ",stage_type:" + chapterData.stage_type + 
            ",current_chapter_open:" + chapterData.current_chapter_open);



        for (int i = 0; i < chapterData.chapter_record.Count; i++)
        {
            IOChapterRecord IOChapterRecord = chapterData.chapter_record[i];
            string boxAwardStatus = string.Empty;
            for (int j = 0; j < IOChapterRecord.box_award.Count; j++)
            {
                boxAwardStatus += (IOChapterRecord.box_award[j] + (j < IOChapterRecord.box_award.Count - 1 ? "," : string.Empty));
            }
            string stageStatus = string.Empty;
            for (int j = 0; j < IOChapterRecord.stage_list.Count; j++)
            {
                IOStageRecord t_stageinfo = IOChapterRecord.stage_list[j];
                stageStatus = string.Format("{0}{{index:{1},star:{2},attack_count:{3},reset_count:{4}}}", stageStatus,
                    t_stageinfo.stage_id, t_stageinfo.star, t_stageinfo.attack_count, t_stageinfo.reset_count);
            }

            Debug.Log("【chapter_id】:" + IOChapterRecord.chapter_id + "   \n【boxAwardStatus】:" + boxAwardStatus + "   \n【stageStatus】:" + stageStatus);
        }
        selected_hero.Clear();
        for (int i = 0; i < chapterData.selected_hero.Count; i++)
        {
            selected_hero.Add(chapterData.selected_hero[i]);
        }
        Debug.Log("==========MapData==>End==================================================================================");
    }

    /// <summary>
    /// Record i is applied to chapter i of the current world, and records beyond that world's
    /// chapter count are skipped. Every record updates the limited reward window, but only records
    /// with stage entries open the chapter and its stages.
    /// </summary>
    private void ChangeChapterList(List<IOChapterRecord> chapterRecordList, int stageTypeIndex)
    {
        for (int i = 0; i < chapterRecordList.Count; i++)
        {
            IOChapterRecord IOChapterRecord = chapterRecordList[i];
            MapPlusInfo mapPlusinfo = GetMapPlusInfo(i, _curWorldIndex);
            if (mapPlusinfo == null)
            {
                continue;
            }
            MapInfo mapInfo = mapPlusinfo.stageDic[(StageType)stageTypeIndex];
            // Box award progress is replaced only when the record carries at least three entries;
            // shorter lists leave the previous record in place.
            if (IOChapterRecord.box_award.Count >= 3)
            {
                mapInfo.boxAwardRecord = IOChapterRecord.box_award;
            }

            if (IOChapterRecord.stage_list != null && IOChapterRecord.stage_list.Count > 0)
            {
                mapPlusinfo.state = ButtonStateType.Open;
                ChangeStageList(i, stageTypeIndex, IOChapterRecord.stage_list);
            }
            mapInfo.UpdateLimitReward(IOChapterRecord.limit_start_time, IOChapterRecord.limit_end_time, IOChapterRecord.is_reward_get);
        }
    }

    /// <summary>
    /// Entry i of the record list updates stage i, and entries beyond the known stages are skipped;
    /// a non-empty list also opens the map for this stage type.
    /// </summary>
    private void ChangeStageList(int chapterIndex, int stageTypeIndex, List<IOStageRecord> stageRecordList)
    {
        MapPlusInfo mapPlusinfo = GetMapPlusInfo(chapterIndex, _curWorldIndex);

        if (mapPlusinfo == null)
        {
            return;
        }

        MapInfo mapInfo = mapPlusinfo.GetMapInfo(stageTypeIndex);

        if (mapInfo == null)
        {
            return;
        }

        if (stageRecordList.Count > 0)
        {
            mapInfo.state = ButtonStateType.Open;
        }

        for (int i = 0; i < stageRecordList.Count; i++)
        {
            IOStageRecord stageRecord = stageRecordList[i];

            StageInfo stageInfo = mapInfo.GetStageInfo(i);

            if (stageInfo == null)
            {
                continue;
            }

            stageInfo.Stars = stageRecord.star;
            stageInfo.attack_count = stageRecord.attack_count;
            stageInfo.reset_count = stageRecord.reset_count;
            stageInfo.state = ButtonStateType.Open;
        }
    }
    /// <summary>
    /// Sends a map-list request with no fields set.
    /// </summary>
    public void SendMapList()
    {
        var c2sMapList = new C2SMapList();

        Messenger<C2SMapList>.Invoke(ClientNetEvent.C2SMapList.ToString(), c2sMapList);
    }

    /// <summary>
    /// Re-requests the battle the server last started, using the _cur indices rather than the
    /// selection; like SendStartBattle, it rebuilds selected_hero from the defence lineup and sends
    /// the lineup's fight value.
    /// </summary>
    public void SendRefreshBattle()
    {
        var c2sStartStageBattle = new C2SStartStageBattle();
        c2sStartStageBattle.chapter_index = _curChapterIndex;
        c2sStartStageBattle.stage_index = _curStageIndex;
        selected_hero.Clear();

	        // The count comes from DefenceHeroListInfo but the ids from DefenceHeroListId, so the
	        // id list must be at least as long.
	        for (int i = 0; i < Singleton<SelectHeroCore>.Instance.DefenceHeroListInfo.Count; i++)
        {
			c2sStartStageBattle.selected_hero.Add(Singleton<SelectHeroCore>.Instance.DefenceHeroListId[i]);
			selected_hero.Add(Singleton<SelectHeroCore>.Instance.DefenceHeroListId[i]);
        }
		c2sStartStageBattle.current_battle_force = DamageTools.GetFightValue(c2sStartStageBattle.selected_hero);

        c2sStartStageBattle.stage_type = (game.module.battle.StageType)_curStageTypeIndex;
        Messenger<C2SStartStageBattle>.Invoke(ClientNetEvent.C2SStartStageBattle.ToString(), c2sStartStageBattle);
    }
    /// <summary>
    /// Requests a battle for the selected chapter, stage and type with the current defence lineup.
    /// </summary>
    public void SendStartBattle()
    {
        var c2sStartStageBattle = new C2SStartStageBattle();
        c2sStartStageBattle.chapter_index = SelectedChapterIndex;
        c2sStartStageBattle.stage_index = SelectedStageIndex;
        selected_hero.Clear();

		for (int i = 0; i < Singleton<SelectHeroCore>.Instance.DefenceHeroListInfo.Count; i++)
		{
			c2sStartStageBattle.selected_hero.Add(Singleton<SelectHeroCore>.Instance.DefenceHeroListId[i]);
			selected_hero.Add(Singleton<SelectHeroCore>.Instance.DefenceHeroListId[i]);
		}
		c2sStartStageBattle.current_battle_force = DamageTools.GetFightValue(c2sStartStageBattle.selected_hero);

        c2sStartStageBattle.stage_type = (game.module.battle.StageType)SelectedStageTypeIndex;
        Messenger<C2SStartStageBattle>.Invoke(ClientNetEvent.C2SStartStageBattle.ToString(), c2sStartStageBattle);
    }

    /// <summary>
    /// Reports the result of the running battle using the _cur indices; quitid goes out as
    /// is_interrupt, and a reply whose is_interrupt is -1 makes UpdateEndStage return to the lobby.
    /// </summary>
    public void SendEndBattle(int star, bool isWin, int quitid = 0)
    {
        var c2sEndStage = new C2SEndStage();
        c2sEndStage.chapter_index = _curChapterIndex;
        c2sEndStage.stage_index = _curStageIndex;
        c2sEndStage.stage_type = (game.module.battle.StageType)_curStageTypeIndex;
        c2sEndStage.is_win = isWin;
        c2sEndStage.is_interrupt = quitid;
        var starNumber = star;
        if (starNumber == 0)
        {
            starNumber = 1;
        }
        c2sEndStage.star_count = star;

        Messenger<C2SEndStage>.Invoke(ClientNetEvent.C2SEndStage.ToString(), c2sEndStage);
    }

    /// <summary>
    /// Sends a sweep request for the selected stage with sweepCount as its count.
    /// </summary>
    public void SendSweep()
    {
        var c2sSweepStage = new C2SSweepStage();
        c2sSweepStage.chapter_index = SelectedChapterIndex;
        c2sSweepStage.stage_type = (game.module.battle.StageType)SelectedStageTypeIndex;
        c2sSweepStage.stage_index = SelectedStageIndex;
        c2sSweepStage.count = sweepCount;
        Messenger<C2SSweepStage>.Invoke(ClientNetEvent.C2SSweepStage.ToString(), c2sSweepStage);
    }

    /// <summary>
    /// Handles the end-of-stage reply. On a win, order matters: progress and the finished stage are
    /// updated while the selection still points at it, then the selection moves to the next stage,
    /// and ShowWin runs 0.1 seconds later from the stored reply.
    /// </summary>
    public void UpdateEndStage(S2CEndStage s2cEndStage)
    {
        _s2cEndStage = s2cEndStage;
        OpenNewChapter = false;

        if (s2cEndStage.is_interrupt == -1)
        {
            go2Lobby();
            Resources.UnloadUnusedAssets();
            return;
        }

        if (s2cEndStage.is_win)
        {
            SelectedWorldIndex = 0;
            SelectedChapterIndex = s2cEndStage.chapter_index;
            SelectedStageTypeIndex = (int)s2cEndStage.stage_type;
            SelectedStageIndex = s2cEndStage.stage_index;

            if (s2cEndStage.stage_type == game.module.battle.StageType.STAGE_TYPE_NORMAL)
            {
                // Progress only moves forward: with max normal at chapter 2 stage 4, winning
                // chapter 2 stage 5 sets it to chapter 2 stage 5, while winning chapter 1 stage 9
                // leaves it unchanged.
                if (SelectedChapterIndex > max_normal_chapter_index 
                    || (SelectedChapterIndex == max_normal_chapter_index && SelectedStageIndex > max_normal_stage_index))
                {
                    max_normal_chapter_index = SelectedChapterIndex;
                    max_normal_stage_index = SelectedStageIndex;
                }
            }
            else if (s2cEndStage.stage_type == game.module.battle.StageType.STAGE_TYPE_ELITE)
            {
                if (SelectedChapterIndex > max_elite_chapter_index
                    || (SelectedChapterIndex == max_elite_chapter_index && SelectedStageIndex > max_elite_stage_index))
                {
                    max_elite_chapter_index = SelectedChapterIndex;
                    max_elite_stage_index = SelectedStageIndex;
                }
            }

            OldWorldIndex = SelectedWorldIndex;
            OldChapterIndex = SelectedChapterIndex;

            //以前挑战该关卡未获得过星数,说明是第一次挑战该关卡
            StageInfo stageInfo = GetStageInfo();

            // Taken before the stars are updated, so it is true only when the stage had no stars
            // before this win.
            bool isNewStage = stageInfo.Stars <= 0;

            // Stars are raised to the new record but never lowered by a weaker result.
            if (stageInfo.Stars < s2cEndStage.new_record.star)
            {
                stageInfo.Stars = s2cEndStage.new_record.star;
            }

            stageInfo.attack_count = s2cEndStage.new_record.attack_count;
            stageInfo.last_attack_time = s2cEndStage.new_record.last_attack_time;
            stageInfo.state = ButtonStateType.Open;
            stageInfo.effectPlayNumber++;

            //刚刚打完第一个关卡
            if (SelectedStageIndex == 0 && isNewStage)
            {
                // A first clear of the chapter's first stage starts its limited reward window at
                // the current server time, sets the window's end to -1 and marks the reward as not
                // taken.
                MapInfo mapInfo = GetMapInfo();
                mapInfo.limitStartTime = (int)SingletonUnity<GameManager>.Instance.serverTime;
                mapInfo.limitEndTime = -1;
                mapInfo.limitRewardGet = false;
            }

            //上一关打完BOSS的节点
            if (s2cEndStage.next_chapter_index > 0
                && s2cEndStage.next_stage_index == 0)
            {
                // When the next stage is stage 0 of a chapter above 0, the window of the chapter
                // just played ends at the current server time; GetMapInfo still reads that chapter
                // because the selection has not moved yet.
                MapInfo mapInfo = GetMapInfo();
                mapInfo.limitEndTime = (int)SingletonUnity<GameManager>.Instance.serverTime;
            }

            //下一关当做当前关处理
            if (s2cEndStage.next_chapter_index != 0
                || s2cEndStage.next_stage_index != 0)
            {
                // Next indices of chapter 0 and stage 0 leave the selection on the finished stage,
                // as does a next chapter beyond this world's chapter count.
                if (s2cEndStage.next_chapter_index < GetWorldInfo(SelectedWorldIndex).MapList.Count)
                {
                    SelectedChapterIndex = s2cEndStage.next_chapter_index;
                    SelectedStageIndex = s2cEndStage.next_stage_index;

                    StageInfo newStageInfo = GetStageInfo();
                    newStageInfo.state = ButtonStateType.Current;

                    // For a newly opened chapter, both the chapter and its map for the selected
                    // type become Current, and OpenNumber is set to 1.
                    if (s2cEndStage.next_chapter_open)
                    {
                        MapPlusInfo mapPlusInfo = GetMapPlusInfo();
                        mapPlusInfo.state = ButtonStateType.Current;
                        MapInfo newMapInfo = GetMapInfo();
                        newMapInfo.state = ButtonStateType.Current;
                        newMapInfo.OpenNumber = 1;
                    }

                    if (s2cEndStage.chapter_index < s2cEndStage.next_chapter_index)
                    {
                        OpenNewChapter = true;
                    }
                }
            }
            SingletonUnity<TimerAction>.Instance.DoAction(0.1f, ShowWin);
        }
        else
        {
            // On a loss, each defence hero gets an entry in heroDic with HP 0; the fail panel
            // shows StageCore's player list with no rewards and returns to the lobby through
            // go2Lobby.
            List<HeroCore> playerheroes = new List<HeroCore>();
            for (int i = 0; i < Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Count; i++)
            {
                int heroId = Singleton<SelectHeroCore>.Instance.DefenceHeroListId[i];
                HeroCore Hero = Singleton<PlayerCore>.Instance.CloneHero(heroId);
                Hero.mProtoId = heroId;
                playerheroes.Add(Hero);

                HeroCore nextHero = new HeroCore();
                nextHero.attribute[AttributeType.Hp] = 0f;
                nextHero.mProtoId = heroId;
                Singleton<PlayerCore>.Instance.heroDic.Add(heroId, nextHero);
            }

            BattleResultPanel.Instance.Show(BattleType.Normal, BattleResultType.Fail, Singleton<StageCore>.Instance.playerList, null, new Callback(go2Lobby), -1);
        }
    }

    /// <summary>
    /// Switches to the lobby, then asks Unity to unload assets that are no longer referenced.
    /// </summary>
    public void go2Lobby()
    {
        int guildId = NetData.mPlayerData.mGuildID;

        Singleton<GameStatus>.Instance.Go(PartType.Lobby);

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Builds the win panel from the stored reply and StartBattle's award list. Each defence hero's
    /// HP carries over as a per-mille ratio: hp 450 of maxHp 600 gives 750, so a hero whose HpMax
    /// is 600 starts the next fight at 450.
    /// </summary>
    private void ShowWin()
    {
		if (_s2cEndStage.reward_gold > 0)
		{
			ItemStruct itemStruct = new ItemStruct(1000,_s2cEndStage.reward_gold);
			_battleAwardList.Insert(0, itemStruct);
		}
		Debug.LogWarning("Stage Award==>Count:"+_battleAwardList.Count);
        List<HeroCore> playerheroes = new List<HeroCore>();
        for (int i = 0; i < Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Count; i++)
        {
            int heroId = Singleton<SelectHeroCore>.Instance.DefenceHeroListId[i];
            HeroCore Hero = Singleton<PlayerCore>.Instance.CloneHero(heroId);
            Hero.mProtoId = heroId;
            playerheroes.Add(Hero);

            //根据最后一次战斗的结束状态来处理战斗结束后玩家所接受的Hero状态

            HeroCore nextHero = new HeroCore();

            int hp = 0;
            int sp = 0;
            //hp表示剩余的血量*1000/最大血量
            if (SingletonUnity<LongExistManager>.Instance.endHeroInfoMap.ContainsKey(heroId))
            {
                // Integer division truncates: hp 1 of maxHp 3 gives 333, so a hero with HpMax 3
                // carries over 0.999 HP. Heroes absent from endHeroInfoMap keep hp and sp at 0.
                hp = SingletonUnity<LongExistManager>.Instance.endHeroInfoMap[heroId].hp * 1000 / SingletonUnity<LongExistManager>.Instance.endHeroInfoMap[heroId].maxHp;
                sp = SingletonUnity<LongExistManager>.Instance.endHeroInfoMap[heroId].sp;
            }

            nextHero.attribute[AttributeType.Hp] = (hp * Hero.attribute[AttributeType.HpMax]) / 1000.0f;  //用hp/1000计算得到下一关的血量
            nextHero.attribute[AttributeType.Energy] = sp;
            nextHero.mProtoId = heroId;

            Singleton<PlayerCore>.Instance.heroDic.Add(heroId, nextHero);
        }
        BattleResultPanel.Instance.Show(BattleType.Normal, BattleResultType.Win, playerheroes, _battleAwardList, new Callback(go2Lobby), -1);
        Messenger.Invoke(StageChannel.Get(StageMsg.win));
    }

    public void UpdateSweepStage(S2CSweepStage s2cSweepStage)
    {
    }

    /// <summary>
    /// Consumes the start-battle reply: copies its indices into the _cur fields, rebuilds the award
    /// list, and stores the lineup's template ids and the resolved stage id in LongExistManager. It
    /// then loads dynamicLoad with scene id 102.
    /// </summary>
    public void StartBattle(S2CStartStageBattle _startStageBattle)
    {
        _curChapterIndex = _startStageBattle.chapter_index;
        _curStageIndex = _startStageBattle.stage_index;
        _curStageTypeIndex = (int)_startStageBattle.stage_type;

        //从服务端返回的战斗物品信息
        CurrentRewardItemList = _startStageBattle.reward_item;
        _battleAwardList.Clear();
        for (int i = 0; i < CurrentRewardItemList.Count; i++)
        {
            ItemStruct itemStruct = new ItemStruct(CurrentRewardItemList[i].template_id, CurrentRewardItemList[i].count);
            _battleAwardList.Add(itemStruct);
        }

        //将选择的Hero记录在SingletonUnity<LongExistManager>.Instance中保存
        List<int> heroIds = new List<int>();
        foreach (HeroCore hero in Singleton<SelectHeroCore>.Instance.DefenceHeroListInfo)
        {
            heroIds.Add(hero.mTemplate_id);
        }
        SingletonUnity<LongExistManager>.Instance.setHeroIds(heroIds);

        int selectedChapterIndex = _curChapterIndex;
        int stageIndex = _curStageIndex;
        int selectedStageTypeIndex = _curStageTypeIndex;
		
        OrcMapModel orcMapModel = new OrcMapModel();
        List<OrcMapModel> orcMapModelList = CTable<int, OrcMapModel, OrcMapList>.list;
        int z = 0;
        // The chapter index counts only rows of the matching type: with row types 1, 2, 1, 1 and
        // type 1, chapter index 2 selects the fourth row.
        foreach (OrcMapModel map in orcMapModelList)
        {
            if (map.type == selectedStageTypeIndex)
            {
                if (selectedChapterIndex == z)
                {
                    orcMapModel = map;
                    break;
                }
                z++;
            }
        }

        string stages = orcMapModel.stages;

        // The stages text is a '-' separated list indexed by stage index; with "5-8-9" and stage
        // index 1 the stage id is 8.
        int stageId = int.Parse(stages.Split('-')[stageIndex]);

        SingletonUnity<LongExistManager>.Instance.setStageId(stageId);

        Debug.Log("chapterIndex=" + selectedChapterIndex + ";stageId=" + stageId);

        // Starting a battle while the module guide is at step 1 finishes the guide.
        if (Singleton<ModuleGuideManager>.Instance.CurrentStep == 1)
        {
            Singleton<ModuleGuideManager>.Instance.FinishGuide();
        }

        UIManager.mInstance.CloseAll();
        ApplicationHelper.LoadLevel("dynamicLoad");
        SingletonUnity<LongExistManager>.Instance.setSceneId(102);
    }

    /*
     * 取得世界WoldId
     * */
    public int GetWorldId(int stageId)
    {
        // An id of 0 gives -1 without parsing. Otherwise the chapter digits index the whole
        // map-plus table, and the id of the first world whose maps string contains that map's id
        // as text is returned, or -1 when none matches.
        if (stageId == 0)
        {
            return -1;
        }

        int chapterIndex = int.Parse(stageId.ToString().Substring(1, 2)) - 1;
        MapPlusModel mapPlusModel = CTable<int, MapPlusModel, MapPlusList>.list[chapterIndex];
        for (int i = 0; i < CTable<int, WorldModel, WorldList>.list.Count; i++)
        {
            WorldModel worldModel = CTable<int, WorldModel, WorldList>.list[i];
            if (worldModel.maps.Contains( mapPlusModel.id.ToString()))
            {
                return worldModel.id;
            }
        }
        return -1;
    }

    /// <summary>
    /// Zero-based chapter index from the second and third digits; 10203 gives 1.
    /// </summary>
    public int GetChapterIndex(int stageId)
    {
        int chapterIndex = int.Parse(stageId.ToString().Substring(1, 2)) - 1;
        return chapterIndex;
    }

    /// <summary>
    /// First digit of the id, used as a StageType value; 10203 gives 1.
    /// </summary>
    public int GetStageTypeIndex(int stageId)
    {
        int stetetype = int.Parse(stageId.ToString().Substring(0, 1)) ;
        return stetetype ;
    }

    /// <summary>
    /// Zero-based stage index from the fourth and fifth digits; 10203 gives 2.
    /// </summary>
    public int GetStageIndex(int stageId)
    {
        int stageIndex = int.Parse(stageId.ToString().Substring(3, 2)) - 1;
        return stageIndex;
    }

    public bool ExsitStage(int stageId)
    {
        return ExsitStage(GetWorldId(stageId), stageId);
    }

    /// <summary>
    /// True only when the world, chapter, stage type and stage all exist, the map's level
    /// requirement is at most the player's level, and the stage is Open or Current; a worldId of 0
    /// or -1 fails at once.
    /// </summary>
    public bool ExsitStage(int worldId, int stageId)
    {
        int worldIndex = worldId - 1;
        if (worldIndex < 0)
        {
            return false;
        }
        int stetetype = int.Parse(stageId.ToString().Substring(0, 1)) ;
        int chapterIndex = int.Parse(stageId.ToString().Substring(1, 2)) - 1;
        int stageIndex = int.Parse(stageId.ToString().Substring(3, 2)) - 1;

        WorldInfo worldInfo = worldList[worldIndex];
        if (worldInfo.MapList.Count > chapterIndex)
        {
            MapPlusInfo mapPlusInfo = worldInfo.MapList[chapterIndex];
            if (mapPlusInfo.stageDic.ContainsKey((StageType)stetetype))
            {
                MapInfo mapInfo = mapPlusInfo.stageDic[(StageType)stetetype];
                if (mapInfo.stageList.Count > stageIndex)
                {
                    if (mapInfo.mapModel.level <= NetData.mPlayerData.mLevel)
                    {
                        StageInfo stageInfo = mapInfo.stageList[stageIndex];
                        if (stageInfo.state == ButtonStateType.Open || stageInfo.state == ButtonStateType.Current)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Passes when the selected stage's winenergy is at most the player's energy, so equal amounts
    /// pass.
    /// </summary>
    public bool VerifyStrength()
    {
        StageInfo stageInfo = GetStageInfo();
        if (stageInfo.winenergy > NetData.mPlayerData.mEnergy)
        {
            return false;
        }

        return true;
    }
}

/// <summary>
/// One world built from its table row, holding a MapPlusInfo for each '-' separated map id in its
/// maps string, in that order.
/// </summary>
public class WorldInfo
{
    public int id;

    public WorldModel worldModel;

    public ButtonStateType state;

    public List<MapPlusInfo> MapList = new List<MapPlusInfo>();
    public WorldInfo(int _id)
    {
        id = _id;

        worldModel = CTable<int, WorldModel, WorldList>.Find(id);

        // Tokens that are not integers are logged and skipped, so later maps shift to lower
        // chapter indices; an empty maps string yields one empty token and so one error log.
        string[] maps = worldModel.maps.Split('-');
        if (maps.Length > 0)
        { 
            for (int i = 0; i < maps.Length; i++)
            {
                int mapId = 0;
                if(int.TryParse(maps[i], out mapId))
                {
                    MapList.Add(new MapPlusInfo(mapId));
                }else
                {
                    Debug.LogError("Bad data table World Table!");
                }
            }
        }
        else
        {
            Debug.LogError("Bad data table World Table!");
        }
    }
}
