/// <summary>
/// Members without explicit values are numbered by position, so only appending keeps existing
/// numbers stable.
/// </summary>
public enum VO_STATE
{
    IDLE = 0,       // 空闲
    PATHING,        // 寻路中
    PREPARE_ATTACK, // 到达目标,正在攻击目标
    ATTACK,         // 正在释放技能
    CHASING,        // 锁定目标,追击中判断距离
    PREVIOUS,       // 保持前进模式
    BE_ATTACK,      // 被目标攻击中
    MOVE_TO_BORN,   // 移动回生点
    CLICK_MOVE,
    DIE
}
