using System;

/// <summary>
/// IfDetect event settings: the most targets to hit (0 = every searched target), then '|' the
/// effect played on each target, then '|' the detection applied to it.
/// </summary>
[Serializable]
public struct IfDetectModel
{
    public int count;

    public FxModel fxModel;

    public DetectModel detectModel;

    public IfDetectModel(string info)
    {
        string[] array = info.Split(new char[] { '|' });
        count = 0;
        int.TryParse(array[0], out count);
        if (array.Length > 1)
        {
            fxModel = new FxModel(array[1]);
        }
        else
        {
            fxModel = new FxModel(string.Empty);
        }
        if (array.Length > 2)
        {
            detectModel = new DetectModel(array[2]);
        }
        else
        {
            detectModel = new DetectModel(string.Empty);
        }
    }

    public string GetString()
    {
        return count + "|" + fxModel.GetString() + "|" + detectModel.GetString();
    }
}
