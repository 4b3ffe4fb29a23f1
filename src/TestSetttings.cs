/*
 * Collects debug points per side and draws them as small cubes in the editor's scene view, blue
 * for player points and black for enemy points.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestSetttings : SingletonUnity<TestSetttings>
{
    public PartType partType = PartType.Logo;
    public List<Vector3> pointPlayer = new List<Vector3>();
    public List<Vector3> pointEnmey = new List<Vector3>();
    /// <summary>
    /// Edge length of each gizmo cube.
    /// </summary>
    public const float rediu = 0.3f;

    public int currentGuideIndex = 5;

    public void AddPoint(Vector3 pos ,AvatarType avatarType)
    {
        if (avatarType == AvatarType.ENEMY)
        {
            pointEnmey.Add(pos);
        }
        else
        {
            // Every non-ENEMY type, NULL included, goes into the player list.
            pointPlayer.Add(pos);
        }
    }

    void OnDrawGizmos()
    {
        //墙点
        Gizmos.color = Color.blue;
        for (int i = 0; i < pointPlayer.Count; i++)
        {
            Gizmos.DrawCube(pointPlayer[i], Vector3.one * rediu);
        }

        //敌人点
        Gizmos.color = Color.black;
        for (int i = 0; i < pointEnmey.Count; i++)
        {

            Gizmos.DrawCube(pointEnmey[i], Vector3.one * rediu);
        }
    }
}
