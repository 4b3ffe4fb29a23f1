/*
 * Keeps one pooled shield tip per hero. Awake sets Instance and fills the pool with deep clones
 * plus the template. Dequeue(hero) first looks for an entry already tied to that hero's id and
 * reuses it. It takes and activates the entry at pt only when there is none, and advances pt only
 * for entries that follow.
 */
using UnityEngine;

public class TipManagerShield : TipManagerBase<BattleTipsShield>
{
    public static TipManagerShield Instance = null;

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

        if (this.poolQueue.Count != 0) return;
        for (int i = 0; i < deep; i++)
        {
            GameObject obj = Instantiate(objTips) as GameObject;
            obj.transform.parent = transform;
            obj.transform.localScale = Vector3.one;
            BattleTipsShield database = obj.GetComponent<BattleTipsShield>();
            this.poolQueue.Add(database);
        }

        BattleTipsShield profab = objTips.GetComponent<BattleTipsShield>();
        this.poolQueue.Add(profab);
    }

    public override void Enqueue()
    {
        // Adds nothing beyond the base Enqueue.
        base.Enqueue();
    }

    public override void Dequeue(HeroCore hero)
    {
        base.Dequeue(hero);
        if (pt >= this.poolQueue.Count) return;
        BattleTipsShield _pool = null;
        // A linear scan by heroid lets repeated calls for the same hero update its existing tip
        // instead of creating another one.
        for (int i = 0; i < poolQueue.Count; i++)
        {
            if (poolQueue[i].heroid == hero.id)
            {
                _pool = poolQueue[i];
                break;
            }
        }
        if (_pool == null)
        {
            _pool = poolQueue[pt];
            _pool.gameObject.SetActive(true);
        }
        _pool.OnShow(hero);
        // A non-following entry keeps its slot, so the next new hero takes the same pt. pt wraps
        // at deep.
        if (_pool.isFollow)
        {
            pt++;
            if (pt >= deep)
            {
                pt = 0;
            }
        }
    }
}
