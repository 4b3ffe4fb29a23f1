/*
 * Serializable row of five ints, among them quality, base_success_rate, number and coins; no field
 * is a float.
 */
using UnityEngine;
/// <summary>
/// 符文合成信息
/// </summary>
[System.Serializable]
public struct RuneCombineModel {
    public int id;
    public int quality;
    public int base_success_rate;
    public int number;
    public int coins;
}
