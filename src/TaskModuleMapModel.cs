using UnityEngine;

/// <summary>
/// 任务模块映射
/// </summary>
[System.Serializable]
public struct TaskModuleMapModel
{
	/// <summary>
	/// module and pass are strings. The three params are ints.
	/// </summary>
	public int id;
    /// <summary>
    /// 功能模块
    /// </summary>
    public string module;
    /// <summary>
    /// 功能主参数
    /// </summary>
	public int param1;
    /// <summary>
    /// 对应功能参数1
    /// </summary>
    public int param2;
    /// <summary>
    /// 对应功能参数2
    /// </summary>
    public int param3;
    /// <summary>
    ///通过类型
    /// </summary>
    public string pass;
	
	
}
