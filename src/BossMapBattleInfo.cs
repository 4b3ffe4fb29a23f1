/*
 * Shared singleton that holds a boss id, point id and sweep count.
 */
using UnityEngine;
using game.module.boss;

public class BossMapBattleInfo : Singleton<BossMapBattleInfo> {
	public int boss_id;
	public int point_id;
	public int sweep_cnt;
}
