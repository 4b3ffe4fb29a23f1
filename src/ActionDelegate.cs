/// <summary>
/// 无参回调：定时器、状态绑定、引导等处使用
/// </summary>
public delegate void ActionDelegate();
