/*
 * Shows pooled floating damage text. Awake sets Instance and fills the pool with deep clones plus
 * the template. Both Dequeue overloads map a world point through the game camera to the screen and
 * the UI camera back to the world, show the entry at pt and advance it. The overload with a top
 * and bottom colour keeps the exact height. The one-colour overload adds a random rise of up to
 * 0.6 so stacked numbers separate.
 */
using UnityEngine;

public class TipManagerFont : TipManagerBase<BattleTipsFont>
{
    public static TipManagerFont Instance = null;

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

        // Skips the refill when the pool already has entries, so a repeated Init does not grow it.
        if (this.poolQueue.Count != 0) return;
        for (int i = 0; i < deep; i++)
        {
            GameObject obj = Instantiate(objTips) as GameObject;
            obj.transform.parent = transform;
            obj.transform.localScale = Vector3.one;
            BattleTipsFont database = obj.GetComponent<BattleTipsFont>();
            this.poolQueue.Add(database);
        }

        BattleTipsFont profab = objTips.GetComponent<BattleTipsFont>();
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
        worldPos = CameraObject.Instance.mCamera.WorldToScreenPoint(worldPos);
        worldPos = SingletonUnity<GameManager>.Instance.uiCamera.ScreenToWorldPoint(worldPos);
        worldPos.z = 0;

        // pt wraps at deep, so it cycles through indexes 0 to deep-1 of the deep+1 pooled entries.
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

    /// <summary>
    /// 飘字 伤害
    /// 
    /// 怪物和英雄
    /// </summary>
    public override void Dequeue(Vector3 worldPos, string info, Color color)
    {
        base.Dequeue(worldPos, info, color);
        // Random jitter from 0 to 0.6 in world units, applied before projection. For example, a
        // hit at y 1.0 can show anywhere from 1.0 to 1.6.
        worldPos.y += Random.Range(0f, 0.6f);
        worldPos = CameraObject.Instance.mCamera.WorldToScreenPoint(worldPos);
        worldPos = SingletonUnity<GameManager>.Instance.uiCamera.ScreenToWorldPoint(worldPos);
        worldPos.z = 0;

        if (pt >= this.poolQueue.Count) return;
        var item = this.poolQueue[pt];
        item.gameObject.SetActive(true);
        item.OnShow(worldPos, info, color);

        pt++;
        if (pt >= deep)
        {
            pt = 0;
        }
    }
}
