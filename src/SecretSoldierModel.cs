/*
 * Serializable id with one soldier string, which this struct stores without parsing.
 */
using UnityEngine;

[System.Serializable]
public struct SecretSoldierModel {
    public int id;
    public string soldier;

}
