/*
 * Keeps a fixed table of unit stats as string cells, with nine named columns and eight rows,
 * behind a lazily created singleton that implements csvDataParent. Callers pick a zero-based row
 * and a column key. get finds the key's column by a linear scan, then indexes the array. getInt
 * and getFloat parse that string. An unknown key is logged and yields "-1", which the typed
 * getters parse to -1.
 */
using System;
using UnityEngine;

/**
 * 实时战斗单角色属性
 */

public class LiveTemplate : csvDataParent{

    /// <summary>
    /// Key order must match the column order of every row in _DataArray: key i names column i.
    /// </summary>
    private String[] _AllKey = { "id", "name", "hp", "attack", "attack_distance", "alert_distance", "attack_interval", "can_move", "move_speed" };
    private string[,] _DataArray = {
{ "1", "红兵", "620", "42", "2.5", "11", "1.8", "TRUE", "4.5" },
{ "2", "对方位置1小兵", "620", "39", "3", "10", "2", "TRUE", "4.1" },
{ "3", "我方远程小兵", "320", "45", "7.8", "10.5", "1.5", "TRUE", "4.7" },
{ "4", "对方位置2小兵", "540", "35", "3.2", "9.5", "2.4", "TRUE", "3.8" },
{ "5", "对方位置3boss", "740", "36", "2.8", "11", "1", "TRUE", "4.5" },
{ "6", "位置3枪兵", "350", "52", "6", "10.8", "2.2", "TRUE", "3" },
{ "7", "位置3魔法师", "380", "48", "5.5", "11.5", "1.5", "TRUE", "3.5" },
{ "8", "我方棒子小兵", "280", "52", "7", "12", "1.8", "TRUE", "4.4" }
};

    private LiveTemplate()
    {
    }


    /// <summary>
    /// Volatile plus the lock in Instance give double-checked locking, so concurrent first calls
    /// create only one instance.
    /// </summary>
    private static volatile LiveTemplate _instance = null;
    private static readonly object lockHelper = new object();
    public static LiveTemplate Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new LiveTemplate();
                }
            }
        }
        return _instance;
    }

    public override void print()
    {
        int row = _DataArray.GetLength(0);
        int col = _DataArray.GetLength(1);
        for (int i = 0; i < row; i++)
        {
            string temp = i + "row: ";
            for (int j = 0; j < col; j++)
            {
                temp += (_DataArray[i, j]) + " ";
            }
            Debug.Log(temp);
        }
    }

    public override String[] getKeyArray()
    {
        return _AllKey;
    }

    public override string[,] getDataArray()
    {
        return _DataArray;
    }

    public override int num()
    {
        return _DataArray.GetLength(0);
    }

    public override int keynum()
    {
        return _AllKey.Length;
    }

    private int getTypeNum(String typeName)
    {
        for (int i = 0; i < keynum(); i++)
        {
            if (_AllKey[i] == typeName)
            {
                return i;
            }
        }
        return -1;
    }

    public override string get(int num, string typeName)
    {
        // Returns the first matching column index, or -1 when no key equals typeName.
        int typenum = this.getTypeNum(typeName); //得到typeName在这张表中的列号


        //错误报警
        if (typenum == -1)
        {
            Debug.Log(typeName + "   " + num + "  error");
            // A row outside 0..7 is not caught here; the array access below throws
            // IndexOutOfRangeException.
            return "-1";
        }//错误报警

        return _DataArray[num, typenum];
    }

    public override int getInt(int num, string typeName)
    {
        string valueStr = this.get(num, typeName);
        // can_move holds "TRUE" and several columns hold decimals such as "2.5"; reading those
        // with getInt throws FormatException.
        return int.Parse(valueStr);
    }

    public override float getFloat(int num, string typeName)
    {
        string valueStr = this.get(num, typeName);
        // Uses the invariant culture, so values like "2.5" parse under any locale.
        return float.Parse(valueStr, System.Globalization.CultureInfo.InvariantCulture);
    }
}
