using System;

/// <summary>
/// PassiveSkill event settings as comma fields: the passive type that the event sets off and the
/// trigger of the passives to run ("passiveType,onpassiveType").
/// </summary>
[Serializable]
public struct PassiveSkillModel
{
    public PassiveType passiveType;

    public OnPassiveType onpassiveType;

    public PassiveSkillModel(string info)
    {
        string[] sarray = info.Split(new char[] { ',' });
        int index = 0;
        int type = 0;
        if (index < sarray.Length)
        {
            int.TryParse(sarray[index], out type);
        }
        passiveType = (PassiveType)type;
        index++;
        type = 0;
        if (index < sarray.Length)
        {
            int.TryParse(sarray[index], out type);
        }
        onpassiveType = (OnPassiveType)type;
    }

    public string GetString()
    {
        return (int)passiveType + "," + (int)onpassiveType;
    }
}
