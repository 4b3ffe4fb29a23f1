/*
 * Looks up system module rows from the SystemModuleList table in two ways. A lookup by PartType
 * goes through a dictionary keyed by module name, which InitModule builds on first use. A lookup
 * by level scans the whole table for rows whose lv is exactly equal. GetModuleModel(PartType)
 * calls InitModule on every call, so callers need no separate setup step.
 */
using UnityEngine;
using System.Collections.Generic;

public class SystemModuleCore : Singleton<SystemModuleCore>
{

    /// <summary>
    /// Null until InitModule first runs; after that it maps a module name to its table row.
    /// </summary>
    private Dictionary<string, SystemModuleModel> _moduleDic;

    public SystemModuleCore() { }

    public SystemModuleModel GetModuleModel(PartType partType)
    {
        InitModule();
        string nameStr = partType.ToString();
        if (_moduleDic.ContainsKey(nameStr))
        {
            return _moduleDic[nameStr];
        }
        // An unknown name returns a new default SystemModuleModel rather than null, so callers can
        // read its fields without a null check. Each such call creates a fresh object.
        return new SystemModuleModel();
    }

    /// <summary>
    /// new 根据level返回模块
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public List<SystemModuleModel> GetModuleModel(int level)
    {
        List<SystemModuleModel> moduleList = new List<SystemModuleModel>();
        // Scans the full table on every call with nothing cached. Matches keep table order, and
        // the result is an empty list when no row has that level.
        for (int i = 0; i < CTable<int, SystemModuleModel, SystemModuleList>.list.Count; i++)
        {
            SystemModuleModel model = CTable<int, SystemModuleModel, SystemModuleList>.list[i];
            if (model.lv == level)
            {
                moduleList.Add(model);
            }
        }
        return moduleList;
    }


    /// <summary>
    /// new
    /// </summary>
    public void InitModule()
    {
        // The dictionary is built only once. Rows added to the table afterwards are not picked up.
        if (_moduleDic != null) return;
        _moduleDic = new Dictionary<string, SystemModuleModel>();
        for (int i = 0; i < CTable<int, SystemModuleModel, SystemModuleList>.list.Count; i++)
        {
            SystemModuleModel model = CTable<int, SystemModuleModel, SystemModuleList>.list[i];
            // The first row with a given name wins, and later duplicates are skipped instead of
            // throwing.
            if (!_moduleDic.ContainsKey(model.name))
                _moduleDic.Add(model.name, model);
        }
    }
}
