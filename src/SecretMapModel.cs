/*
 * Serializable row with int difficulty, lv and award plus secret and describe strings.
 */
using UnityEngine;

[System.Serializable]
public struct SecretMapModel {
    public int id;
    public int difficulty;
    public int lv;
    public string secret;
    public string describe;
    public int award;
    
}
