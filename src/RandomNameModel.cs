/*
 * Serializable id and name pair; RandomSurnamesModel has identical fields but is a separate type.
 */
using UnityEngine;

//name表各参数
[System.Serializable]
public struct RandomNameModel {
    public int id;
    public string name;
}
