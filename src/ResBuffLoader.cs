/*
 * Preloads battle resources. Each method first loads the shared effect list from one fixed
 * dependency record. Then, for each hero, it splits that hero's record into newline-separated
 * model and effect names and hands them to ModelLoader and FxLoader. Clear asks Unity to unload
 * assets nothing references.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 资源缓存表
/// </summary>
public class ResBuffLoader : Singleton<ResBuffLoader>
{
    private void CommonBattle()
    {
        ResDependModel tempResDependModel = CTable<int, ResDependModel, ResDependList>.Find(100001);
        List<string> fxlist = CFTools.GetList(tempResDependModel.fxlist, '\n');
        Singleton<FxLoader>.Instance.LoadBuff(fxlist);
    }
    public void LoadBattle(List<int> heroList)
    {   
        CommonBattle();
        for(int i = 0; i < heroList.Count; i++)
        {
           // Records are looked up by the raw id passed in, whereas LoadBattleHeroCore uses each
           // hero's model id.
           ResDependModel tempResDependModel = CTable<int, ResDependModel, ResDependList>.Find(heroList[i]);
           List<string> modellist = CFTools.GetList(tempResDependModel.modellist, '\n');
           List<string> fxlist = CFTools.GetList(tempResDependModel.fxlist, '\n');
           Singleton<ModelLoader>.Instance.LoadBuff(modellist);
           Singleton<FxLoader>.Instance.LoadBuff(fxlist);
        }
    }
    public void LoadBattleHeroCore(List<HeroCore> heroList)
    {
        CommonBattle();
        for (int i = 0; i < heroList.Count; i++)
        {
            ResDependModel tempResDependModel = CTable<int, ResDependModel, ResDependList>.Find(heroList[i].heroModel.id);
            List<string> modellist = CFTools.GetList(tempResDependModel.modellist, '\n');
            List<string> fxlist = CFTools.GetList(tempResDependModel.fxlist, '\n');
            Singleton<ModelLoader>.Instance.LoadBuff(modellist);
            Singleton<FxLoader>.Instance.LoadBuff(fxlist);
        }
    }

    public void Clear()
    {
        // Resources.UnloadUnusedAssets runs asynchronously and frees only assets that are no
        // longer referenced.
        Resources.UnloadUnusedAssets();
    }

}
