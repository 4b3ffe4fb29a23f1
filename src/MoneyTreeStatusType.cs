using UnityEngine;


/// <summary>
/// 摇钱树提示类型
/// </summary>
public enum MoneyTreeStatusType{
    /// <summary>
    /// 没用
    /// </summary>
    NULL,
}
