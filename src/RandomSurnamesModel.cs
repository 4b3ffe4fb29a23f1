/*
 * Serializable id and name pair laid out like RandomNameModel, yet kept as its own type.
 */
using UnityEngine;

//随机名表参数
[System.Serializable]
public struct RandomSurnamesModel {

    public int id;
    public string name;
    
}
