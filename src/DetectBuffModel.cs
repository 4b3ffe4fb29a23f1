/*
 * Splits on '@' into a detect part followed by a buff part, the reverse of BuffSearchDetectModel's
 * order; a missing part is parsed from an empty string, and GetString rebuilds the same layout.
 */
using System;
using UnityEngine;

[Serializable]
public struct DetectBuffModel
{
    public DetectModel detect;

    public SBuffModel buff;

    public DetectBuffModel(string info)
    {
        string[] array = info.Split(new char[]
        {
            '@'
        });
        if (array.Length > 0)
        {
            this.detect = new DetectModel(array[0]);
        }
        else
        {
            this.detect = new DetectModel(string.Empty);
        }
        if (array.Length > 1)
        {
            this.buff = new SBuffModel(array[1]);
        }
        else
        {
            this.buff = new SBuffModel(string.Empty);
        }
    }

    public string GetString()
    {
        return this.detect.GetString() + "@" + this.buff.GetString();
    }
}
