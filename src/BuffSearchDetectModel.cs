/*
 * Splits a string on '@' into a buff, a search and a detect part, in that order; a missing part is
 * parsed from an empty string, so every field is always set. GetString joins the three parts back
 * with '@'.
 */
using System;
using UnityEngine;

[Serializable]
public struct BuffSearchDetectModel
{
    public SBuffModel buff;

    public SearchModel search;

    public DetectModel detect;

    public BuffSearchDetectModel(string info)
    {
        string[] array = info.Split(new char[]
        {
            '@'
        });
        if (array.Length > 0)
        {
            this.buff = new SBuffModel(array[0]);
        }
        else
        {
            this.buff = new SBuffModel(string.Empty);
        }
        if (array.Length > 1)
        {
            this.search = new SearchModel(array[1]);
        }
        else
        {
            this.search = new SearchModel(string.Empty);
        }
        if (array.Length > 2)
        {
            this.detect = new DetectModel(array[2]);
        }
        else
        {
            this.detect = new DetectModel(string.Empty);
        }
    }

    public string GetString()
    {
        return this.buff.GetString() + "@" + this.search.GetString() + "@" + this.detect.GetString();
    }
}
