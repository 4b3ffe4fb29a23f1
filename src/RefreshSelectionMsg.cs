using UnityEngine;

/// <summary>
/// 刷新武将选中状态
/// </summary>
public struct RefreshSelectionMsg {
    /// <summary>
    /// This message struct is not marked serializable. isSelect defaults to false.
    /// </summary>
    public int heroId;
    public bool isSelect;
}
