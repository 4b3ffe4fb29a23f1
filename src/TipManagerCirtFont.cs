/*
 * Shows pooled floating critical-hit text. Awake publishes the static Instance and fills the pool
 * with deep clones of objTips plus the template's own component. Dequeue turns a world point into
 * a UI point: the game camera gives a screen position and the UI camera maps it back to the world.
 * It raises the point by up to 0.6 at random, shows the pool entry at pt and advances pt.
 */
using UnityEngine;

public class TipManagerCirtFont : TipManagerBase<BattleTipsCritFont>
{
    public static TipManagerCirtFont Instance = null;

    public void Awake()
    {
        Instance = this;
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();

        // A non-empty pool means Init already ran, so it returns without creating duplicates.
        if (this.poolQueue.Count != 0) return;
        for (int i = 0; i < deep; i++)
        {
            GameObject obj = Instantiate(objTips) as GameObject;
            obj.transform.parent = transform;
            obj.transform.localScale = Vector3.one;
            BattleTipsCritFont database = obj.GetComponent<BattleTipsCritFont>();
            this.poolQueue.Add(database);
        }

        BattleTipsCritFont profab = objTips.GetComponent<BattleTipsCritFont>();
        this.poolQueue.Add(profab);
    }

    /// <summary>
    /// 飘字 伤害
    /// 
    /// 怪物和英雄 暴击
    /// </summary>
    public override void Dequeue(Vector3 worldPos, string info, Color colortop, Color colorbottom)
    {
        base.Dequeue(worldPos, info, colortop, colorbottom);
        worldPos.y += Random.Range(0f, 0.6f);
        worldPos = CameraObject.Instance.mCamera.WorldToScreenPoint(worldPos);
        worldPos = SingletonUnity<GameManager>.Instance.uiCamera.ScreenToWorldPoint(worldPos);
        worldPos.z = 0;

        // pt wraps at deep, not at the pool size. With deep 3, the pool has 4 entries and pt
        // cycles through 0, 1 and 2.
        if (pt >= this.poolQueue.Count) return;
        var item = this.poolQueue[pt];
        item.gameObject.SetActive(true);
        item.OnShow(worldPos, info, colortop, colorbottom);

        pt++;
        if (pt >= deep)
        {
            pt = 0;
        }
    }
}
