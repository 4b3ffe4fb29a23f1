using UnityEngine;

/// <summary>
/// 藏宝屋塔数据
/// </summary>
[System.Serializable]
public struct TowerModel
{
    /// <summary>
    /// 塔层数
    /// </summary>
    public int id;
    /// <summary>
    /// 场景Id
    /// </summary>
    public int scene;
    /// <summary>
    /// 战力上限
    /// </summary>
    public float fightingup;
    /// <summary>
    /// 战力下限
    /// </summary>
    public float fightingdown;
    /// <summary>
    /// Hud节点
    /// </summary>
    public int hud;
    /// <summary>
    /// 藏宝屋重置 奖励
    /// </summary>
    public string award;
    /// <summary>
    /// 箱子奖励
    /// </summary>
    public string chest;

	
}
