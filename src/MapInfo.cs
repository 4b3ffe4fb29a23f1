/*
 * Builds runtime map data from static config tables: a MapPlusInfo groups one MapInfo per
 * StageType, each MapInfo holds its StageInfo list, and each StageInfo wraps one stage row.
 * Constructors parse dash-separated config strings, create child objects as they go, and log
 * malformed entries instead of throwing. Lock state is computed when read: a map whose required
 * level exceeds the player's level reports LvLock regardless of the stored state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class MapPlusInfo
{
	public int id;
	/// <summary>
	/// One MapInfo per StageType; a repeated type in the config is logged and only its first entry
	/// is kept.
	/// </summary>
	public Dictionary<StageType, MapInfo> stageDic = new Dictionary<StageType, MapInfo>();
	private ButtonStateType _state;
	public MapPlusModel mapPlusModel;
	public MapPlusInfo(int _id)
	{
		this.id = _id;
		this.mapPlusModel = CTable<int, MapPlusModel, MapPlusList>.Find(this.id);
		// The map string is a '-'-separated list of "type|mapId" pairs, e.g. "1|101-2|102" yields
		// two entries keyed by (StageType)1 and (StageType)2.
		string[] array = this.mapPlusModel.map.Split(new char[]
		{
			'-'
		});
		if (array.Length > 0)
		{
			for (int i = 0; i < array.Length; i++)
			{
				string[] array2 = array[i].Split(new char[]
				{
					'|'
				});
				// An entry must split into exactly two parts; anything else is logged and skipped.
				if (array2.Length == 2)
				{
					int type;
					StageType key = StageType.None;
					if (int.TryParse(array2[0], out type))
					{
						key = (StageType)type;
						int id;
						if (int.TryParse(array2[1], out id))
						{
							if (!this.stageDic.ContainsKey(key))
							{
								this.stageDic.Add(key, new MapInfo(id));
							}
							else
							{
								Debug.LogError("Bad data Map plus id:" + this.id);
							}
						}
						else
						{
							Debug.LogError("Bad data Map plus id:" + this.id);
						}
					}
					else
					{
						Debug.LogError("Bad data Map plus id:" + this.id);
					}
				}
				else
				{
					Debug.LogError("Bad data Map plus id:" + this.id);
				}
			}
		}
		else
		{
			Debug.LogWarning("None data. find designer!");
		}
	}
	/// <summary>
	/// Returns null for any index with no entry, so callers must check the result.
	/// </summary>
	public MapInfo GetMapInfo(int stageTypeIndex)
	{
		if (this.stageDic.ContainsKey((StageType)stageTypeIndex))
		{
			return this.stageDic[(StageType)stageTypeIndex];
		}
		return null;
	}
	public ButtonStateType state
	{
		get
		{
			// Only the Normal-type map decides the level lock for the whole group.
			MapInfo mapInfo = this.stageDic[StageType.Normal];
			if (mapInfo == null || mapInfo.mapModel.level > NetData.mPlayerData.mLevel)
			{
				return ButtonStateType.LvLock;
			}
			return this._state;
		}
		set
		{
			this._state = value;
		}
	}
}
public class MapInfo
{
	public int id;
	public MapModel mapModel;
	public List<StageInfo> stageList = new List<StageInfo>();
	/// <summary>
	/// Four flags, one per box reward; UpdateBoxAwardRecord ignores indexes outside 0..3.
	/// </summary>
	public List<bool> boxAwardRecord = new List<bool>
	{
		false,
		false,
		false,
		false
	};
	public int OpenNumber;
	private ButtonStateType _state = ButtonStateType.Open;
	public int limitStartTime;
	public int limitEndTime;
	public bool limitRewardGet;
	public MapInfo(int _id)
	{
		this.id = _id;
		this.mapModel = CTable<int, MapModel, MapList>.Find(this.id);
		// Stages are a '-'-separated list of stage ids; each id that parses becomes a StageInfo in
		// config order, and one that fails to parse is logged and skipped.
		string[] array = this.mapModel.stages.Split(new char[]
		{
			'-'
		});
		if (array.Length > 0)
		{
			for (int i = 0; i < array.Length; i++)
			{
				int stageId;
				if (int.TryParse(array[i], out stageId))
				{
					this.stageList.Add(new StageInfo(stageId));
				}
				else
				{
					Debug.LogError("Bad data Map id:" + this.id);
				}
			}
		}
		else
		{
			Debug.LogError("Bad data Map id:" + this.id);
		}
	}
	public StageInfo GetStageInfo(int stageIndex)
	{
		// Index 3 on a three-stage list is past Count - 1 and returns null, as does any negative
		// index.
		if (stageIndex < 0 || stageIndex > this.stageList.Count - 1)
		{
			return null;
		}
		return this.stageList[stageIndex];
	}
	public void UpdateBoxAwardRecord(int index, bool isGet)
	{
		if (index < 0 || index >= this.boxAwardRecord.Count)
		{
			return;
		}
		this.boxAwardRecord[index] = isGet;
	}
	public ButtonStateType state
	{
		get
		{
			// The level check runs on every read, so a map unlocks as soon as the player's level
			// reaches mapModel.level, with no setter call.
			if (this.mapModel.level > NetData.mPlayerData.mLevel)
			{
				return ButtonStateType.LvLock;
			}
			return this._state;
		}
		set
		{
			this._state = value;
		}
	}
	public void UpdateLimitReward(int limit_start_time, int limit_end_time, bool is_reward_get)
	{
		this.limitStartTime = limit_start_time;
		this.limitEndTime = limit_end_time;
		this.limitRewardGet = is_reward_get;
	}
}
public class StageInfo
{
	public int id;
	public int Stars;
	public int attack_count;
	public int last_attack_time;
	public int reset_count;
	public int effectPlayNumber;
	public ButtonStateType state;
	public StageModel stageModel;
	public int winenergy;
	public StageInfo(int _id)
	{
		this.id = _id;
		this.stageModel = CTable<int, StageModel, StageList>.Find(this.id);
	}
	public List<int> GetHeroList()
	{
		// Copies winenergy from the stage model as a side effect, so WinEnergyNumber returns 0
		// until this has been called.
		this.winenergy = this.stageModel.winenergy;
		List<int> result = CFTools.AddIntList(this.stageModel.monstershow);
		return result;
	}
	public List<int> GetAwardList()
	{
		List<int> result = CFTools.AddIntList(this.stageModel.award);
		return result;
	}
	public int WinEnergyNumber()
	{
		return this.winenergy;
	}
}
