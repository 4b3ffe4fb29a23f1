/// <summary>
/// 接口
/// </summary>
public interface INet
{
    /// <summary>
    /// 初始化
    /// </summary>
    void Init();
}
