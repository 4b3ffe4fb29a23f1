/*
 * Turns a comma record into effect settings and back. The constructor reads the fields by a
 * running index, taking each one only when the record is long enough. GetString writes all of them
 * again in the same order, with enums as their numbers and floats in the invariant culture, so a
 * written record parses back field for field. FxMediator and IfDetectModel build it from skill
 * event strings; IfDetectModel passes an empty string when its part is absent.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Effect settings as comma fields, in this order: id, fxType, boneType, offset x/y/z, removeTime,
/// direction x/y/z, fxLoopType. An id of 0 means no effect. Missing fields take the defaults below;
/// present fields that fail to parse become 0.
/// </summary>
[Serializable]
public struct FxModel
{
    public int id;

    public FxType fxType;

    public BoneType boneType;

    public Vector3 offset;

    public float removeTime;

    public Vector3 direction;

    public FxLoopType fxLoopType;

    public FxModel(string info)
    {
        // Split keeps empty pieces, so "5,,2" has three fields. An empty field is present, so it
        // fails TryParse and becomes 0 instead of taking its default. An empty record is one empty
        // field: id becomes 0, and every later field takes its default.
        string[] sarray = info.Split(new char[] { ',' });
        // The index goes up after every field whether or not it parsed, so each field's position
        // in the record never shifts.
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
            int type = 0;
            int.TryParse(sarray[index], out type);
            // FxMediator tests only for Scene, so any other number here is played as an effect
            // that follows the caster.
            fxType = (FxType)type;
        }
        else
        {
            fxType = FxType.Bone;
        }
        index++;
        if (index < sarray.Length)
        {
            int type = 0;
            int.TryParse(sarray[index], out type);
            boneType = (BoneType)type;
        }
        else
        {
            boneType = BoneType.NULL;
        }
        index++;
        // Offset and direction are zeroed before TryParse writes single components, so a missing
        // component stays 0.
        offset = Vector3.zero;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], NumberStyles.Float, CultureInfo.InvariantCulture, out offset.x);
        }
        index++;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], NumberStyles.Float, CultureInfo.InvariantCulture, out offset.y);
        }
        index++;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], NumberStyles.Float, CultureInfo.InvariantCulture, out offset.z);
        }
        index++;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], NumberStyles.Float, CultureInfo.InvariantCulture, out removeTime);
        }
        else
        {
            // A short record plays its effect for one second.
            removeTime = 1;
        }
        index++;
        direction = Vector3.zero;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], NumberStyles.Float, CultureInfo.InvariantCulture, out direction.x);
        }
        index++;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], NumberStyles.Float, CultureInfo.InvariantCulture, out direction.y);
        }
        index++;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], NumberStyles.Float, CultureInfo.InvariantCulture, out direction.z);
        }
        index++;
        if (index < sarray.Length)
        {
            int type = 0;
            int.TryParse(sarray[index], out type);
            fxLoopType = (FxLoopType)type;
        }
        else
        {
            fxLoopType = FxLoopType.None;
        }
    }

    public string GetString()
    {
        // A short record comes back with all eleven fields written out, defaults included. For
        // example, "12" is read with removeTime 1, and that 1 is then written in its place. The
        // invariant culture keeps "." as the decimal sign, matching the parse.
        return id + ","
        + (int)fxType + ","
        + (int)boneType + ","
        + offset.x.ToString(CultureInfo.InvariantCulture) + "," + offset.y.ToString(CultureInfo.InvariantCulture) + "," + offset.z.ToString(CultureInfo.InvariantCulture) + ","
        + removeTime.ToString(CultureInfo.InvariantCulture) + ","
        + direction.x.ToString(CultureInfo.InvariantCulture) + "," + direction.y.ToString(CultureInfo.InvariantCulture) + "," + direction.z.ToString(CultureInfo.InvariantCulture) + ","
        + (int)fxLoopType;
    }
}
