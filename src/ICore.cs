/// <summary>
/// Has the same shape as INet, so one public Init can satisfy both interfaces.
/// </summary>
public interface ICore
{
    /// <summary>
    /// 初始化
    /// </summary>
    void Init();
}
