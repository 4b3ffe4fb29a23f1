using UnityEngine;

[System.Serializable]
public struct TaskModel {
    /// <summary>
    /// Task row. postposition, reward and Jump_label are strings that the reader must parse, while
    /// unlock and finish are int codes.
    /// </summary>
    public int id;
    /// <summary>
    /// 任务类型
    /// </summary>
    public int tasktype;
    /// <summary>
    /// 解锁方式
    /// </summary>
    public int unlock;
    /// <summary>
    /// 解锁参数
    /// </summary>
    public int unlockParam;
    /// <summary>
    /// 前置任务
    /// </summary>
    public string postposition;
    /// <summary>
    /// 完成方式
    /// </summary>
    public int finish;
    /// <summary>
    /// 完成条件
    /// </summary>
    public int condition;
    /// <summary>
    /// 完成参数1
    /// </summary>
    public int param1;
    /// <summary>
    /// 完成参数2
    /// </summary>
    public int param2;
    /// <summary>
    /// 完成参数3
    /// </summary>
    public int param3;
    /// <summary>
    /// 扫荡消耗体力
    /// </summary>
    public int strength;
    /// <summary>
    /// 经验奖励
    /// </summary>
    public int exp;

    /// <summary>
    /// 奖励
    /// </summary>
    public string reward;

    /// <summary>
    /// 名字
    /// </summary>
    public string name;

    /// <summary>
    /// 描述
    /// </summary>
    public string describe;

    /// <summary>
    /// 目标描述
    /// </summary>
    public string target;
    /// <summary>
    /// 跳转模块
    /// </summary>
    public string Jump_label;



}
