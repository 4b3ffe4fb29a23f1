/*
 * Holds PVP players keyed by player id and living hero objects grouped by race type.
 */
using System.Collections.Generic;
using game.module.battle;

public class PvpDataManager : Singleton<PvpDataManager>
{
	public PvpDataManager ()
	{
	}

	public Dictionary<int, PvpPlayerBean> pvpPlayerMap { get; set; }

	public Map<int, HashSet<UnityEngine.GameObject>> livingObjs { get ; set ; }
	
}
