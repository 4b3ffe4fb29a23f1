/*
 * Builds a random name by joining a surname and a given name drawn from two tables. Init must run
 * first to cache the table sizes that bound the random keys.
 */
using UnityEngine;
using System;

public class RandomName
{

    static int MaxSurnameLength;

    static int MaxNameLength;
    public RandomName()
    {
    }

    #region 初始化随机姓名

    static int count = 3;

    public static void Init()
    {
        MaxSurnameLength = CTable<int, RandomSurnamesModel, RandomSurnamesList>.list.Count;
        MaxNameLength = CTable<int, RandomNameModel, RandomNameList>.list.Count;
    }

    public static string GetName()
    {
        count = 3;
        return Get();
    }

    private static string Get()
    {
        count--;
        // Range with int bounds excludes the maximum, so keys run from 0 to the table size minus
        // one.
        string surName = CTable<int, RandomSurnamesModel, RandomSurnamesList>.Find(UnityEngine.Random.Range(0, MaxSurnameLength)).name;
        string boyName = CTable<int, RandomNameModel, RandomNameList>.Find(UnityEngine.Random.Range(0, MaxNameLength)).name;

        UnityEngine.Debug.Log("surnName=" + surName + ";Name=" + boyName);

        string result = surName + boyName;

        if (result.Length <= 0)
        {
            // GetName sets count to 3 and each attempt lowers it first, leaving 2, 1, 0, then -1,
            // so four draws are tried before "Null" is returned.
            if (count < 0)
            {
                UnityEngine.Debug.LogError("null random name");
                return "Null";
            }

            return Get();
        }
        else
        {
            return result;
        }
    }

    #endregion
}
