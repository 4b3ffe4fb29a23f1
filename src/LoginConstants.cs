using UnityEngine;

/// <summary>
/// 登录系统相关常量
/// </summary>
public class LoginConstants
{
    /// <summary>
    /// 跳转服务器信息暂存Key
    /// </summary>
    public const string TMP_SAVE_KEY_SERVER_INDEX = "Ser_index";

}
