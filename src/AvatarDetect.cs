/*
 * Polls per-hit detectors once per frame. Init registers an IDetect with the DetectChange
 * singleton, and LateUpdate calls each one's Detect and drops it when the count returned is 0.
 * Detectors built on DetectBase share the sending avatar's SearchList, so they report how many
 * targets that list still holds.
 */
using UnityEngine;
using System.Collections.Generic;
public class DetectChange : SingletonUnity<DetectChange>
{    
    int i = 0;
    public List<IDetect> detectList = new List<IDetect>();
    //初始化
    public void Init(IDetect detect)
    {
        detectList.Add(detect);
    }
    //延迟更新
    void LateUpdate()
    {
        if (detectList.Count > 0)
        {
            // Walks backwards so RemoveAt does not shift entries that have not been checked yet.
            for (i = detectList.Count - 1; i >= 0; i--)
            {
                if (detectList[i].Detect() == 0)
                {
                    detectList.RemoveAt(i);         //移除了，当前hit 已经没有检测对象
                }
            }
        }        
    }
}

public class DetectBase : IDetect
{
    protected AvatarBase avatar;//avatar
    protected Transform tran;//武器的位置
    protected List<int> listEnemy;//检测的敌人列表
    protected int index;
    protected float detectDistance;//检测距离
    
    //初始化
    public virtual void Init(float hitDistance, AvatarBase sender)
    {
        avatar = sender;
        // Keeps a reference, not a copy; AvatarBase.GetTarget refills this same list in place.
        listEnemy = avatar.SearchList;
    }

    public virtual int Detect()
    {
        // The base detector reports 0, so DetectChange drops it on its first LateUpdate.
        return 0;
    }
}

public class DetectAtk : DetectBase
{
    //初始化
    public override void Init(float hitDistance, AvatarBase sender)
    {
        base.Init(hitDistance, sender);
        // AvatarBase.DetectDamage ignores the id; the weapon's transform is stored in tran.
        WeaponBase wBase = avatar.DetectDamage(0);
        tran = wBase.tran;
    }
    //每帧检测
    public override int Detect()
    {
        if (tran != null)
        {
            for (index = listEnemy.Count - 1; index >= 0; index--)
            {
            }
        }
        // Stays registered for as long as the avatar's SearchList is non-empty.
        return listEnemy.Count;
    }
}


public class DetectBuff : DetectBase
{
    //初始化
    public override void Init(float hitDistance, AvatarBase sender)
    {
        base.Init(hitDistance, sender);
    }
    //每帧检测
    public override int Detect()
    {
        if (tran != null)
        {
            for (index = listEnemy.Count - 1; index >= 0; index-- )
            {
            }
        }
        // As in DetectAtk, the return value follows the shared list's count.
        return listEnemy.Count;
    }
}
