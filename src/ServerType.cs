using UnityEngine;

/// <summary>
/// 向PHP发送请求的字段
/// </summary>
public enum ServerType
{
    /// <summary>
    /// 本地地址
    /// </summary>
    Local,

    /// <summary>
    /// 苹果1服
    /// </summary>
    Ios1,

    /// <summary>
    /// 促游 1服
    /// </summary>
    ZY1,

    /// <summary>
    /// TestHXH has value 3, coming after Local 0, Ios1 1 and ZY1 2. Domestic and ZY_test follow as
    /// 4 and 5.
    /// </summary>
    TestHXH,//内网

    /// <summary>
    /// 国服
    /// </summary>
    Domestic,

    //测试环境
    ZY_test,
}
