/*
 * Sets up a skill test scene. Awake starts the data load, and the load callback plays a weather
 * effect at the camera, loads the map additively and starts the game state 0.2 s later. Init
 * builds the player and monster heroes from the inspector lists and hands them to BattleCore.
 * Players come either from full THerodata entries or from bare ids, depending on isDataTest, and
 * the isLimitHp and isUnlockAllSkill flags adjust them after creation.
 */
using UnityEngine;
using System.Collections.Generic;

public class TSkillScene : SingletonUnity<TSkillScene>
{
    public List<THerodata> heroInfoList = new List<THerodata>();
    /// <summary>
    /// 我方角色
    /// </summary>
    List<HeroCore> playerlist = null;

    /// <summary>
    /// Name of the scene loaded additively in BeforeLoad.
    /// </summary>
    public string GuideScene = "Map101";
    /// <summary>
    /// Effect id played at the camera position in BeforeLoad.
    /// </summary>
    public int weatherId = 3000;
    /// <summary>
    /// player 简易 id列表
    /// </summary>
    public List<int> playerListInt = new List<int>()
    {
        1001,1002,1003,1004,1005
    };
    /// <summary>
    /// player  详细information 列表
    /// </summary>
    public List<THerodata> playerDataList = new List<THerodata>();

    public List<int> monsterListInt = new List<int>()
    {
        250207,250210
    };

    public List<List<int>> defaultList = new List<List<int>>();
    /// <summary>
    /// 敌方角色
    /// </summary>
    List<HeroCore> monsterList = null;

    /// <summary>
    /// 是否开启战斗..
    /// </summary>
    public bool isBattles;

    public bool isLimitHp;

    /// <summary>
    /// 限制血量值
    /// </summary>
    public float LimitHp = 10000000000f;

    public bool isDataTest;

    public bool isUnlockAllSkill;


    void Awake()
    {

        PathManager.Init();
        DataLoader.Instance.Loader(BeforeLoad);
    }

    void BeforeLoad()
    {

        FXmanager.Instance.Play(weatherId, CameraObject.Instance.tran.position, Vector3.zero, 100000);
        Application.LoadLevelAdditiveAsync(GuideScene);
        // StartGame runs after a fixed 0.2 s delay from TimerAction, not when the async scene load
        // finishes.
        TimerAction.Instance.DoAction(0.2f, StartGame);
    }
    void StartGame()
    {
        Singleton<GameStatus>.Instance.Init();
        Singleton<GameStatus>.Instance.Go(PartType.TSkillPart);
        Singleton<GameStatus>.Instance.OnEnter();
    }

    public void Init()
    {
        playerlist = new List<HeroCore>();
        if (isDataTest)
        {
            int quanlity = 0;
            for (int i = 0; i < playerDataList.Count; i++)
            {
                THerodata data = playerDataList[i];
                HeroCore core = new HeroCore(data.id, data.level, data.star, data.quality, 1000, 1000, true);
                // Each entry of skilllevel sets the matching skill, so skillList must have at
                // least as many entries; the default THerodata has four.
                for (int j = 0; j < data.skilllevel.Length; j++)
                {
                    core.skillList[j].level = data.skilllevel[j];
                    Debug.Log("TSkill test:" + core.skillList[j].level + "  " + Time.deltaTime);
                    Debug.Log(core);
                }
                // Quality maps to an unlock tier: 6 or more gives 5, 3 to 5 gives 4, 1 to 2 gives
                // 3, and anything lower gives 2. The default quality 10 gives 5.
                quanlity = 2;
                if (data.quality >= 6)
                {
                    quanlity = 5;

                }
                else if (data.quality >= 3)
                {
                    quanlity = 4;
                }
                else if (data.quality >= 1)
                {
                    quanlity = 3;
                }

                core.UnlockAllSkill(quanlity);
                if (isUnlockAllSkill)
                {
                    core.UnlockAllSkill(5);
                }
                // Players get Hp and HpMax set to LimitHp and Energy set to 1000000; monsters
                // below get only the Hp values.
                if (isLimitHp)
                {
                    core.attribute[AttributeType.Hp] = LimitHp;
                    core.attribute[AttributeType.HpMax] = LimitHp;
                    core.attribute[AttributeType.Energy] = 1000000;
                }
                core.mFavorLevel = data.mFavorLevel;
                playerlist.Add(core);
                PassiveSkillManager.Instance.DoPassiveInit(core);
            }
        }
        else
        {
            for (int i = 0; i < playerListInt.Count; i++)
            {
                HeroCore core = new HeroCore(playerListInt[i]);
                if (isUnlockAllSkill)
                {
                    core.UnlockAllSkill(5);
                }
                playerlist.Add(core);
                if (isLimitHp)
                {
                    core.attribute[AttributeType.Hp] = LimitHp;
                    core.attribute[AttributeType.HpMax] = LimitHp;
                    core.attribute[AttributeType.Energy] = 1000000;
                }
                PassiveSkillManager.Instance.DoPassiveInit(core);
            }
        }
        // Monsters are built only from monsterListInt, whichever way the players were made.
        monsterList = new List<HeroCore>();
        for (int i = 0; i < monsterListInt.Count; i++)
        {
            HeroCore monster = new HeroCore();
            monster.InitMonsterData(monsterListInt[i]);
            if (isLimitHp)
            {
                monster.attribute[AttributeType.Hp] = LimitHp;
                monster.attribute[AttributeType.HpMax] = LimitHp;
            }
            monsterList.Add(monster);
        }
        // Monsters are handed over before players, and currentNumber is reset to 0 before
        // BattleHelper is initialised.
        BattleCore.Instance.SetMonster(monsterList);
        BattleCore.Instance.SetPlayer(playerlist);
        BattleCore.Instance.currentNumber = 0;
        BattleHelper.Instance.Init();
    }

}
/// <summary>
/// Per-hero settings read by Init when isDataTest is set: id, level, star, quality, one level per
/// skill slot and favor level.
/// </summary>
[System.Serializable]
public class THerodata
{
    public int id = 1001;
    public int level = 60;
    public int star = 5; //天赋
    public int quality = 10;
    public int[] skilllevel = new int[] { 60, 60, 60, 60 };
    public int mFavorLevel = 10;

    public THerodata()
    {
        id = 1001;
        level = 60;
        star = 5;
        quality = 10;
        skilllevel = new int[] { 60, 60, 60, 60 };
    }
}
