/*
 * Gives UI and scene objects the names the guide data matches on, then hands them to
 * ModuleGuideManager to register at once or to store as begin-guide buttons.
 */
using UnityEngine;

public class NameManager : Singleton<NameManager>
{

    public void SetHeroName(GameObject obj, int heroId)
    {
        obj.name = "hero_" + heroId;
        Singleton<ModuleGuideManager>.Instance.Register(obj);
    }

    public void SetName(GameObject obj, string _name)
    {
        obj.name = _name;
        Singleton<ModuleGuideManager>.Instance.Register(obj);
    }

    /// <summary>
    /// 用于技能升级引导
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="heroId"></param>
    public void SetHeroNameBySkill(GameObject obj, int heroId)
    {
        // Uses the "heroName_" prefix and does not register, so "hero_" entries never bind to
        // these objects.
        obj.name = "heroName_" + heroId;
    }

    public void SetOtherName(GameObject obj, string _name)
    {
        if (null == obj)
            return;
        obj.name = _name;
        Singleton<ModuleGuideManager>.Instance.Register(obj);
    }

    public void SaveBeginGuideBtn(GameObject obj, string _name)
    {
        if (null == obj)
            return;
        obj.name = _name;
        Singleton<ModuleGuideManager>.Instance.saveBeginGuideBtn(obj);
        if (false == Singleton<ModuleGuideManager>.Instance.IsGuiding())
        {
            return;
        }
        // Step 2 registers the button at once; in other steps any BtnGuide left on it is removed.
        if (Singleton<ModuleGuideManager>.Instance.CurrentStep == 2)
        {
            Debug.Log("rergister==========2" + _name);
            Singleton<ModuleGuideManager>.Instance.Register(obj);
        }
        else
        {
            // 战斗
            if (null == obj.GetComponent<BtnGuide>())
            {
                return;
            }
            // 如果不是战斗引导，或者战斗没有引导直接屏蔽
            GameObject.Destroy(obj.GetComponent<BtnGuide>());
        }
    }
    public void SetLobbyName(GameObject obj, PartType partType)
    {
        // A PartType whose value is 3 gives "Lobby3"; the button is only stored, not registered.
        obj.name = "Lobby" + (int)partType;
        Singleton<ModuleGuideManager>.Instance.saveBeginGuideBtn(obj);
    }
}
