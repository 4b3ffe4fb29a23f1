/*
 * Holds one SkillType chosen elsewhere, and when the singleton is built it calls SkillCTable.Init
 * so the skill table is loaded first.
 */
using UnityEngine;

public class SkillCore : Singleton<SkillCore>
{
    #region 技能模块，数据暂存，技能预览将选择的技能暂存，发送成功后可反显

    public SkillType skillType;

    #endregion

    public SkillCore()
    {
        SkillCTable.Init();
    }
}
