/// <summary>
/// DoAction returns a bool to its caller; the caster comes in as an AvatarBase.
/// </summary>
public interface ISkill
{
    /// <summary>
    /// 执行操作
    /// </summary>
    /// <param name="msg">根据英雄类型故有的动作</param>
    /// <param name="avatar">技能发出者</param>
    bool DoAction(string msg, AvatarBase avatar);
}
