/*
 * Parses a throw skill event into a ThrowModel of bone, offset, path type and count. ThrowMediator
 * implements ISkill directly rather than deriving from SkillTemplateMediator.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThrowMediator : ISkill
{
    public ThrowMediator()
    { }
    #region ISkill 成员

    public bool DoAction(string msg, AvatarBase _avatar)
    {
        ThrowModel model = new ThrowModel(msg);
        List<int> list = _avatar.SearchList;
        for (int i = 0; i < _avatar.SearchList.Count; i++)
        {
        }
        return true;
    }

    #endregion

}

#region Throw Model
[System.Serializable]
public struct ThrowModel
{
    public BoneType boneType;
    public Vector3 Offset;
    public PathType pathType;
    public int count;
    /// <summary>
    /// Expects at least six comma-separated fields. Fewer throws IndexOutOfRangeException, and a
    /// malformed number throws FormatException, with no fallback values; DoAction lets either
    /// exception propagate.
    /// </summary>
    public ThrowModel(string info)
    {
        string[] tempArray = info.Split(new char[] { ',' });
        boneType = (BoneType)int.Parse(tempArray[0]);
        Offset.x = float.Parse(tempArray[1], System.Globalization.CultureInfo.InvariantCulture);
        Offset.y = float.Parse(tempArray[2], System.Globalization.CultureInfo.InvariantCulture);
        Offset.z = float.Parse(tempArray[3], System.Globalization.CultureInfo.InvariantCulture);
        pathType = (PathType)int.Parse(tempArray[4]);
        count = int.Parse(tempArray[5]);
    }
}
#endregion
