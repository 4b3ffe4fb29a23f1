/*
 * Holds one distance from the first comma field; float.Parse throws FormatException when that
 * field is empty or not a number.
 */
using System;
using UnityEngine;

[Serializable]
public struct DamageModel
{
    public float distance;

    public DamageModel(string info)
    {
        string[] array = info.Split(new char[]
        {
            ','
        });
        this.distance = float.Parse(array[0], System.Globalization.CultureInfo.InvariantCulture);
    }
}
