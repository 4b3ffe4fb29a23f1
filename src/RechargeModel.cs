/*
 * Serializable row whose id is a string, unlike most models here, with money as a float and
 * product_id as a separate int.
 */
using UnityEngine;

/// <summary>
/// 充值面板Table对应Model
/// </summary>
[System.Serializable]
public struct RechargeModel {
    public string id;
    public float money;
    public int diamond;
    public string spriteName;
    public string name;
    public int product_id;
    
}
