/// <summary>
/// DoAction takes object, so a value-type action is boxed and must be cast back.
/// </summary>
public interface IStatusAction
{
    /// <summary>
    /// 执行操作
    /// </summary>
    void DoAction(object actionObj);
}
