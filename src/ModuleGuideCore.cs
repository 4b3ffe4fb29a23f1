/*
 * Builds lookup tables from the guide tables and turns guide messages into tutorial starts and
 * step advances. Init registers three message handlers. It then walks every GuideModel row, parses
 * its event_list into ModuleGuideModel step records and its node field into integers, and stores
 * them under the row's id. Guide starts and step advances both wait 0.2 seconds through
 * TimerAction before calling into ModuleGuideManager. The player's mGuildID is compared with
 * qiangzhiMaxStep and lvlMaxStep to choose between the forced guide, the level guide and the
 * novice open guide.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModuleGuideCore : Singleton<ModuleGuideCore>
{
    /// <summary>
    /// Maps each guide id to its step ids, in event_list order; the list at the same key in
    /// moudelGuideDic holds the matching step records in the same order.
    /// </summary>
    public Dictionary<int, List<int>> moudelGuideIdDic = new Dictionary<int, List<int>>();
    public Dictionary<int, List<ModuleNameId>> moudelGuideDic = new Dictionary<int, List<ModuleNameId>>();
    /// <summary>
    /// Maps each guide id to the integers parsed from its node field.
    /// </summary>
    public Dictionary<int, List<int>> connectGuideDic = new Dictionary<int, List<int>>();
    public bool isEnterLobby;
    /// <summary>
    /// 强制引导结束Max id
    /// </summary>
    public int qiangzhiMaxStep = 1;
    /// <summary>
    /// 玩家等级引导Max id
    /// </summary>
    public int lvlMaxStep = 12;

    public void Init()
    {
        Messenger<int>.AddListener(GuideChannel.Get(GuideMsg.CurrentGuideOver), OnBeginGuide);
        Messenger.AddListener(GuideChannel.Get(GuideMsg.CheckLvGuide), CheckLvGuide);
        Messenger.AddListener(GuideChannel.Get(GuideMsg.NextGuideStep), nextGuideStep);

        for (int i = 0; i < CTable<int, GuideModel, GuideList>.list.Count; i++)
        {
            var guideMd = CTable<int, GuideModel, GuideList>.list[i];
            // If a guide id appears in more than one row, its lists are created only once, and
            // later rows append to them.
            if (moudelGuideDic.ContainsKey(guideMd.id) == false)
            {
                moudelGuideIdDic[guideMd.id] = new List<int>();
                moudelGuideDic[guideMd.id] = new List<ModuleNameId>();
                connectGuideDic[guideMd.id] = new List<int>();
            }
            // event_list is turned into a list of step ids; each id is looked up in the
            // ModuleGuideModel table to fill a ModuleNameId.
            List<int> strs = CFTools.AddIntList(guideMd.event_list);
            for (int j = 0; j < strs.Count; j++)
            {
                int one = strs[j];
                ModuleNameId oneMd = new ModuleNameId();
                ModuleGuideModel data = CTable<int, ModuleGuideModel, ModuleGuideList>.Find(one);

                oneMd.id = one;
                oneMd.name = data.name;
                oneMd.changUi = data.changeUi;
                oneMd.type = data.btnType;
                // The table's numeric event_type is cast straight to GuideStepType.
                oneMd.stepType = (GuideStepType)data.event_type;
                oneMd.data = data;
                moudelGuideIdDic[guideMd.id].Add(one);
                moudelGuideDic[guideMd.id].Add(oneMd);
            }
            List<int> ss = CFTools.AddIntList(guideMd.node);
            for (int j = 0; j < ss.Count; j++)
            {
                connectGuideDic[guideMd.id].Add(ss[j]);
            }
        }
    }
    /// <summary>
    /// The current step is reset from the player's saved mGuildID, not from the message argument.
    /// </summary>
    void OnBeginGuide(int currentStepId)
    {
        UIManager.mInstance.AddOpen(HudType.GuideMask);
        Singleton<ModuleGuideManager>.Instance.CurrentStep = NetData.mPlayerData.mGuildID;
        // DoGuide runs 0.2 seconds after the GuideMask open request.
        SingletonUnity<TimerAction>.Instance.DoAction(0.2f, DoGuide);
        
    }
    void DoGuide()
    {
        // Nothing starts when there is no saved node and the manager reports it is on the last
        // node.
        if (Singleton<ModuleGuideManager>.Instance.hasSaveNode == false && Singleton<ModuleGuideManager>.Instance.isLastNode() == true)
        {
            return;
        }
        Singleton<ModuleGuideManager>.Instance.beginGuide();
    }
    /// <summary>
    /// 是否可以进行等级引导
    /// </summary>
    void CheckLvGuide()
    {
        if (GameObject.Find("FunctionNoticePanel(Clone)"))
        {
            //将进入判断等级统一到功能开放界面
            return;
        }
        nextLvGuide();
    }

    /// <summary>
    /// 进入等级引导
    /// </summary>
    public void nextLvGuide()
    {
        // With the defaults 1 and 12, an mGuildID of 2 through 12 registers the level guide; 1 and
        // 13 do nothing.
        if (NetData.mPlayerData.mGuildID > qiangzhiMaxStep && NetData.mPlayerData.mGuildID <= lvlMaxStep)
        {
            Singleton<ModuleGuideManager>.Instance.lvGuideRegister();
        }
    }
    void nextGuideStep()
    {
        // Delays the step decision by 0.2 seconds, the same as a guide start.
        SingletonUnity<TimerAction>.Instance.DoAction(0.2f, GoNextStep);
    }
    void GoNextStep()
    {
        // mGuildID -1 is excluded explicitly. For example, 1 continues the forced guide, while -1
        // or 5 go to PushNoviceOpenGuide.
        if (NetData.mPlayerData.mGuildID <= qiangzhiMaxStep && NetData.mPlayerData.mGuildID != -1)
        {
            Singleton<ModuleGuideManager>.Instance.beginGuide();
        }
        else
        {
            Singleton<ModuleGuideManager>.Instance.PushNoviceOpenGuide();
        }
    }
}
