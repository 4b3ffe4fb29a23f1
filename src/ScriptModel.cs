using System;

/// <summary>
/// Script event settings: comma fields id, parameter_A, Parameter_B, parameter_C, parameter_D,
/// then '|' and a detection. The id names the script's prefab in the effect table; what the four
/// parameters mean is up to each script. avatarId is the caster, set when the event runs and not
/// part of the text.
/// </summary>
[Serializable]
public struct ScriptModel
{
    public int id;

    public float parameter_A;

    public float Parameter_B;

    public float parameter_C;

    public float parameter_D;

    public int avatarId;

    public DetectModel detectModel;

    public ScriptModel(string info)
    {
        string[] array = info.Split(new char[] { '|' });
        string[] sarray = array[0].Split(new char[] { ',' });
        avatarId = 0;
        int index = 0;
        id = 0;
        if (index < sarray.Length)
        {
            int.TryParse(sarray[index], out id);
        }
        index++;
        parameter_A = 0;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out parameter_A);
        }
        index++;
        Parameter_B = 0;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out Parameter_B);
        }
        index++;
        parameter_C = 0;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out parameter_C);
        }
        index++;
        parameter_D = 0;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out parameter_D);
        }
        if (array.Length > 1)
        {
            detectModel = new DetectModel(array[1]);
        }
        else
        {
            detectModel = new DetectModel(string.Empty);
        }
    }

    /// <summary>
    /// Same order as the constructor, so the result parses back.
    /// </summary>
    public string GetString()
    {
        return id + ","
        + parameter_A + ","
        + Parameter_B + ","
        + parameter_C + ","
        + parameter_D + "|"
        + detectModel.GetString();
    }
}
