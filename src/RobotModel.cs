/*
 * Serializable record of int values such as fighting, teamlevel and viplv, with headicon as the
 * only string.
 */
using UnityEngine;

[System.Serializable]
public struct RobotModel {
	public int id;
	public int fighting;
    public int robottype;
    public int teamlevel;  //团队成员最高等级
    public int formation;
    public string headicon;
    public int viplv;
                        

}
