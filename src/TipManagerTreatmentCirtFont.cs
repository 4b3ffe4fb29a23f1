/*
 * Shows pooled floating critical-heal text. Awake sets Instance and fills the pool with deep
 * clones of objTips plus the template. Dequeue maps the world point through the game camera to the
 * screen and then the UI camera to the world, using no height offset. It then shows the entry at
 * pt and moves pt on, wrapping at deep.
 */
using UnityEngine;

public class TipManagerTreatmentCirtFont : TipManagerBase<BattleTipsTreatmentCritFont>
{
    public static TipManagerTreatmentCirtFont Instance = null;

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

        // Init leaves an already filled pool untouched, so calling it again adds no clones.
        if (this.poolQueue.Count != 0) return;
        for (int i = 0; i < deep; i++)
        {
            GameObject obj = Instantiate(objTips) as GameObject;
            obj.transform.parent = transform;
            obj.transform.localScale = Vector3.one;
            BattleTipsTreatmentCritFont database = obj.GetComponent<BattleTipsTreatmentCritFont>();
            this.poolQueue.Add(database);
        }

        BattleTipsTreatmentCritFont profab = objTips.GetComponent<BattleTipsTreatmentCritFont>();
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

        // An out-of-range pt shows nothing and stays unchanged.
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
