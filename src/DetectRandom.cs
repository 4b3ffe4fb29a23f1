/*
 * Runs a timed effect that applies the owning hero's detect damage to one randomly picked target
 * from its search list at fixed intervals, then heals that hero by a percentage of the accumulated
 * damage total when it ends. Init builds the DamageData and snapshots the targets. Update fires
 * DoDetect whenever the countdown crosses the next interval mark, and Remove does the heal and
 * plays the effect.
 */
using System.Collections.Generic;
using UnityEngine;
public class DetectRandom : ScriptBase
{
    public float remove_time;
    public float interval_time;
    public float time_point;
    public float percentChange;
    public bool isStart;
    public List<int> enemyList = new List<int>();
    public DamageData damageData;
    public FxModel fxModel;
    // Use this for initialization
    public override void Init(ScriptModel scriptModel)
    {
        base.Init(scriptModel);
        remove_time = scriptModel.Parameter_B;
        interval_time = scriptModel.parameter_C;
        // Marks fall one interval apart below the total. With parameter_B 5 and parameter_C 1,
        // hits come once remaining time drops below 4, 3, 2, 1 and 0, five in all, at most one per
        // frame.
        time_point = remove_time - interval_time;
        percentChange = scriptModel.parameter_D / 100f;
        HeroCore a = PlayerCore.Instance.FindHero(avatarid);
        if (a != null && a.avatar != null)
        {
            damageData = new DamageData();
            damageData.SetData(a, scriptModel.detectModel, -1, 0);
            if (a.avatar.SearchList.Count > 0)
            {
                fxModel = new FxModel();
                fxModel.id = Mathf.FloorToInt(scriptModel.parameter_A);
                fxModel.removeTime = 3;

                for (int i = 0; i < a.avatar.SearchList.Count; i++)
                {
                    // A copy is taken, so later changes to the hero's SearchList don't change who
                    // can be hit.
                    enemyList.Add(a.avatar.SearchList[i]);
                }
                isStart = true;
            }
            else
            {
                Remove();
            }
        }
        else
        {
            Remove();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart == false)
        {
            return;
        }
        remove_time -= Time.deltaTime;
        if (remove_time < time_point)
        {
            time_point -= interval_time;
            DoDetect();
        }
        if (remove_time < 0)
        {
            Remove();
        }
    }

    void DoDetect()
    {
        int index = Random.Range(0, enemyList.Count);
        int id = enemyList[index];
        HeroCore thero = PlayerCore.Instance.FindHero(id);
        // A target id that no longer resolves to a hero with an avatar is skipped for that tick;
        // nothing is retried.
        if (thero != null && thero.avatar != null)
        {
            FXmanager.Instance.Play(damageData.detectModel.fxModel, thero.avatar.tran);
            thero.ChangeAttribute(damageData);
        }
    }

    public override void Remove()
    {
        HeroCore heroCore = PlayerCore.Instance.FindHero(this.avatarid);
        if (heroCore != null && damageData != null && Mathf.Abs(damageData.totalValue) > 0)
        {
            FXBase fx = FXmanager.Instance.Play(fxModel, new Vector3(1000, 1000, 1000));
            if (fx != null)
            {
                fx.tran.parent = heroCore.avatar.tran;
                fx.tran.localPosition = Vector3.zero;
            }
            // The heal is floor(|totalValue| × percentChange); a total of 400 with parameter_D 25
            // heals 100.
            DamageTools.UseTreatment(heroCore, Mathf.FloorToInt(Mathf.Abs(damageData.totalValue) * percentChange));
        }
        isStart = false;
        base.Remove();
    }
}
