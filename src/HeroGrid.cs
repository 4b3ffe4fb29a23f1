using UnityEngine;

/// <summary>
/// 英雄格子类
/// </summary>
public class HeroGrid : MemberBase
{
    /// <summary>
    /// 死亡标识符
    /// </summary>
    public UISprite Spr_Dead;

    /// <summary>
    /// 修改数据
    /// </summary>
    /// <param name="heroId">英雄id</param>
    /// <param name="heroGridType">英雄类型</param>
    /// <param name="npcNum">npc编号</param>

    public override void ChangeData(int heroId, HeroGridType heroGridType, int npcNum = 0)
    {
        // The dead marker is hidden before the base refill, so reused grids don't show stale
        // state.
        Spr_Dead.gameObject.SetActive(false);

        base.ChangeData(heroId, heroGridType, npcNum);
    }

    /// <summary>
    /// 更新信息
    /// </summary>
    public override void UpdateStatus()
    {
        // 父类更新
        base.UpdateStatus();

        // A dead hero shows the marker and its box stops taking clicks.
        Spr_Dead.gameObject.SetActive(_IsDead);
        _HeroBox.SetBoxCollider(!_IsDead);
    }

}
