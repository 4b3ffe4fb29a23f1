using UnityEngine;

/// <summary>
/// 秘境面板按钮状态
/// </summary>
public enum SecretBtnStatus {
    /// <summary>
    /// 挑战完
    /// </summary>
    ChallengeOver,
    /// <summary>
    /// 当前挑战
    /// </summary>
    CurChallenge,
    /// <summary>
    /// 不可挑战
    /// </summary>
    NoChallenge,
    /// <summary>
    /// 全部挑战完
    /// </summary>
    AllChallengeOver
}
