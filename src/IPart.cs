public interface IPart
{
    /// <summary>
    /// 等待状态
    /// </summary>
    void OnWait();
    
    /// <summary>
    /// 进入
    /// </summary>
    void OnEnter();
    
    /// <summary>
    /// 退出
    /// </summary>
    void OnExit();

    /// <summary>
    /// 更新
    /// </summary>
    void Update();

    /// <summary>
    /// 清除
    /// </summary>
    void Clear();
    
    /// <summary>
    /// Goto and SetParams use params, so a call with no arguments passes an empty array, not null.
    /// </summary>
    void Goto(params int[] args);

    void SetParams(params object[] args);

    void DoAction(object action);
}
