using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct SignModel {

    /// <summary>
    /// Per the field comments, id is the day, month runs from 1 to 12, and viplv is 0 when no VIP
    /// reward is set.
    /// </summary>
    public int id;//天数
    public int month;//1-12月
    public string item;//物品数组
    public string hero;//领取的将星数组
    public int viplv;//对应的VIP奖励（不设置为0）
    
}
