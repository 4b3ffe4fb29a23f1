using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Reads the data tables. Each table is a text file under Resources/Data named after the table
/// (Data/HudRes for HudRes): a JSON array with one object a row, whose fields are named as in the
/// row model. The rows are put into the table's list class, so GetTable("HudRes") returns a
/// HudResList. A table is read on its first request and kept; Loader reads every table at once.
/// </summary>
public class DataLoader : Singleton<DataLoader>
{
    /// <summary>
    /// Folder under Resources that holds the table files.
    /// </summary>
    public const string DataPath = "Data/";

    /// <summary>
    /// Each table name with the class its rows are read into.
    /// </summary>
    private static readonly Dictionary<string, Type> tableTypes = new Dictionary<string, Type>
    {
        { "Award", typeof(AwardList) },
        { "BaseHeadCircle", typeof(BaseHeadCircleList) },
        { "BattleMonster", typeof(BattleMonsterList) },
        { "BattleRatio", typeof(BattleRatioList) },
        { "BattleSetting", typeof(BattleSettingList) },
        { "Bone", typeof(BoneList) },
        { "CombatBuff", typeof(CombatBuffList) },
        { "CompetitiveList", typeof(CompetitiveListList) },
        { "CompetitiveReward", typeof(CompetitiveRewardList) },
        { "Dialog", typeof(DialogList) },
        { "Effect", typeof(EffectList) },
        { "Enchant", typeof(EnchantList) },
        { "Enchantquality", typeof(EnchantqualityList) },
        { "EnemyInvade", typeof(EnemyInvadeList) },
        { "EnemyInvadeBattle", typeof(EnemyInvadeBattleList) },
        { "EnemyInvadeGuide", typeof(EnemyInvadeGuideList) },
        { "EquipInformation", typeof(EquipInformationList) },
        { "ErrorLibray", typeof(ErrorLibrayList) },
        { "EventGuide", typeof(EventGuideList) },
        { "Exp", typeof(ExpList) },
        { "Guide", typeof(GuideList) },
        { "GuildIcon", typeof(GuildIconList) },
        { "HeadFrame", typeof(HeadFrameList) },
        { "HeCheng", typeof(HeChengList) },
        { "Hero", typeof(HeroList) },
        { "Hud", typeof(HudList) },
        { "HudRes", typeof(HudResList) },
        { "Immunity", typeof(ImmunityList) },
        { "Invite", typeof(InviteList) },
        { "IosRecharge", typeof(IosRechargeList) },
        { "Items", typeof(ItemsList) },
        { "laboratoryStage", typeof(laboratoryStageList) },
        { "laboratoryTotal", typeof(laboratoryTotalList) },
        { "Language", typeof(LanguageList) },
        { "Liking", typeof(LikingList) },
        { "LocalNotification", typeof(LocalNotificationList) },
        { "Mail", typeof(MailList) },
        { "Map", typeof(MapList) },
        { "MapPlus", typeof(MapPlusList) },
        { "Model", typeof(ModelList) },
        { "ModuleGuide", typeof(ModuleGuideList) },
        { "Monster", typeof(MonsterList) },
        { "OnlineAward", typeof(OnlineAwardList) },
        { "OrcBoss", typeof(OrcBossList) },
        { "OrcChapter", typeof(OrcChapterList) },
        { "OrcFumo", typeof(OrcFumoList) },
        { "OrcHero", typeof(OrcHeroList) },
        { "OrcItem", typeof(OrcItemList) },
        { "OrcMap", typeof(OrcMapList) },
        { "OrcNewGuide", typeof(OrcNewGuideList) },
        { "OrcNewGuideChat", typeof(OrcNewGuideChatList) },
        { "OrcPassiveSkill", typeof(OrcPassiveSkillList) },
        { "OrcSkill", typeof(OrcSkillList) },
        { "OrcStage", typeof(OrcStageList) },
        { "Others", typeof(OthersList) },
        { "PlayerHeadFrame", typeof(PlayerHeadFrameList) },
        { "PvpReward", typeof(PvpRewardList) },
        { "PvpScore", typeof(PvpScoreList) },
        { "RandomName", typeof(RandomNameList) },
        { "RandomSurnames", typeof(RandomSurnamesList) },
        { "Recharge", typeof(RechargeList) },
        { "RenderRes", typeof(RenderList) },
        { "ResDepend", typeof(ResDependList) },
        { "ResourcesTable", typeof(ResourcesTableList) },
        { "Robot", typeof(RobotList) },
        { "RuneCombine", typeof(RuneCombineList) },
        { "SceneRes", typeof(SceneResList) },
        { "Secret", typeof(SecretList) },
        { "SecretMap", typeof(SecretMapList) },
        { "SecretSoldier", typeof(SecretSoldierList) },
        { "Sign", typeof(SignList) },
        { "Skill", typeof(SkillList) },
        { "SkillObjectList", typeof(SkillObjectList) },
        { "SkillTable", typeof(SkillTableList) },
        { "SoundRes", typeof(SoundResList) },
        { "Stage", typeof(StageList) },
        { "SystemModule", typeof(SystemModuleList) },
        { "Task", typeof(TaskList) },
        { "TaskModuleMap", typeof(TaskModuleMapList) },
        { "Tower", typeof(TowerList) },
        { "VIP", typeof(VIPList) },
        { "WheelStage", typeof(WheelStageList) },
        { "World", typeof(WorldList) },
        { "WayData", typeof(WayData) },
    };

    private Dictionary<string, object> tables = new Dictionary<string, object>();

    /// <summary>
    /// Reads every table that is not read yet, then calls callback.
    /// </summary>
    public void Loader(Callback callback)
    {
        foreach (string name in tableTypes.Keys)
        {
            Read(name);
        }
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// The table's list class (an AssetList of its model), or null for an unknown name.
    /// </summary>
    public IData GetTable(string name)
    {
        return Read(name) as IData;
    }

    /// <summary>
    /// The table as its resource object, for tables that are not an AssetList (WayData).
    /// </summary>
    public ScriptableObject GetTableRes(string name)
    {
        return Read(name) as ScriptableObject;
    }

    private object Read(string name)
    {
        object table;
        if (tables.TryGetValue(name, out table))
        {
            return table;
        }
        Type type;
        if (!tableTypes.TryGetValue(name, out type))
        {
            Debug.LogError("DataLoader unknown table:" + name);
            return null;
        }
        // A class without a public parameterless constructor (WayData fills itself from this loader
        // there) is made through its constructor taking the table name.
        ConstructorInfo ctor = type.GetConstructor(Type.EmptyTypes);
        table = ctor != null ? ctor.Invoke(null) : Activator.CreateInstance(type, name);
        // A missing file gives an empty table, so the game goes on without that table's rows.
        TextAsset asset = Resources.Load<TextAsset>(DataPath + name);
        if (asset == null)
        {
            Debug.LogError("DataLoader table file not find:" + DataPath + name);
        }
        else
        {
            // The row type is the element type of the class's list field.
            Type rowType = type.GetField("list").FieldType.GetGenericArguments()[0];
            System.Collections.IList rows = (System.Collections.IList)JsonConvert.DeserializeObject(asset.text, typeof(List<>).MakeGenericType(rowType));
            IData data = (IData)table;
            if (rows != null)
            {
                for (int i = 0; i < rows.Count; i++)
                {
                    data.Add(rows[i]);
                }
            }
        }
        tables.Add(name, table);
        return table;
    }
}
