/// <summary>
/// 动画回调
/// </summary>
public delegate void DialogDelegate();
