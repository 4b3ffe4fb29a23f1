/*
 * Turns a sound skill event into a playback request: msg is parsed as 'id,time' into a SoundModel
 * and passed to SoundManager, and DoAction returns true regardless.
 */
using UnityEngine;


public class SoundMediator : SkillTemplateMediator
{
    public SoundMediator()
        : base()
    {

    }
    #region ISkill 成员

    public override bool DoAction(string msg, AvatarBase avatar)
    {
        SoundModel model = new SoundModel(msg);
        SoundManager.Instance.Play(model);
        return true;
    }

    #endregion
}

#region 声音模型
[System.Serializable]
public struct SoundModel
{
    public int id;

    public float time;

    /// <summary>
    /// Missing fields default to 0, and an unreadable field also ends as 0; GetString writes the
    /// same two fields back with a comma.
    /// </summary>
    public SoundModel(string info)
    {
        string[] sarray = info.Split(new char[] { ',' });
        int index = 0;
        if (index < sarray.Length)
        {
            int.TryParse(sarray[index], out id);
        }
        else
        {
            id = 0;
        }
        index++;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out time);
        }
        else
        {
            time = 0;
        }
    }

    public string GetString()
    {
        return id + "," + time;
    }
}
#endregion
