/// <summary>
/// Interface with GetString, together with ISkillData, which is a struct holding one int name.
/// </summary>
public interface ISkillModel
{
    string GetString();
}

public struct ISkillData
{
    public int name;
}
