/*
 * Records the two sides of a battle as text and rebuilds them for replay. Before a fight, Record
 * snapshots the hero lists into a ReplayModel, and Get writes it as win#left heroes#right
 * heroes#isPlayer. Heroes are joined by '+', hero fields by ',', skills by '-', items by '!' and
 * item fields by '$'. A server report is split on the same separators, the game then switches to
 * the arena replay state, and SetHero turns the stored records back into HeroCore lists.
 * replayData is shared: Record replaces it, and SetHero reads whatever was stored last.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using game.module.battle;
using System;
public class CRepalyManager : Singleton<CRepalyManager>
{
    /// <summary>
    /// 保存服务器传过来的录像
    /// </summary>
    public ReplayModel replayData;
    /// <summary>
    /// true代表自己的录像
    /// </summary>
    public bool isPlayer = false;

    public void S2CArenaBattleReport(S2CArenaBattleReport msg)
    {
        // Replaces any earlier recording before the state switch, so the replay scene reads this
        // report through SetHero.
        replayData = new ReplayModel(msg.content_data);

        Singleton<GameStatus>.Instance.Go(PartType.ArenaReplayBattle);
    }

    /// <summary>
    /// 回放设置怪物
    /// </summary>
    /// <param name="playerList"></param>
    /// <param name="monsterList"></param>
    public void SetHero(List<HeroCore> playerList, List<HeroCore> monsterList)
    {
        // Requires replayData with both lists filled; left records always become player-side
        // HeroCores, while right records take their side from the stored isPlayer flag.
        for (int i = 0; i < replayData.LeftHeroList.Count; i++)
        {
            HeroRecord record = replayData.LeftHeroList[i];
            playerList.Add(new HeroCore(record, true));
        }

        for (int i = 0; i < replayData.RightHeroList.Count; i++)
        {
            HeroRecord record = replayData.RightHeroList[i];
            monsterList.Add(new HeroCore(record,replayData.isPlayer));
        }
    }

    /// <summary>
    /// 保存怪物数据,需要在开始战斗前调用
    /// </summary>
    public void Record(List<HeroCore> playerList, List<HeroCore> monsterList)
    {
        // A fresh model on each call, so earlier recordings are dropped; isPlayer is copied so
        // SetHero can later tell whether the right side holds heroes or monsters.
        replayData = new ReplayModel();
        replayData.isPlayer = isPlayer;
        //添加怪物
        RecordMonster(monsterList, isPlayer);
        //添加角色数据
        RecordPlayer(playerList);

        // Get already logs the serialized string and its byte length.
        Debug.Log(replayData.Get());
    }

    /// <summary>
    /// 战斗开始时记录怪物数据
    /// </summary>
    /// <param name="monsterList"></param>
    public void RecordMonster(List<HeroCore> monsterList, bool isPlayer = false)
    {
        for (int i = 0; i < monsterList.Count; i++)
        {
            HeroRecord heroData = new HeroRecord();
            HeroCore one = monsterList[i];
            heroData.level = one.mLevel;
            heroData.quality = one.mQuality;
            heroData.star = one.mStar;
            heroData.skillList = new List<int>();
            heroData.equipList = new List<EquipRecord>();
            // Hero opponents keep their hero id, known skills and items; monster opponents keep
            // only the monster id and leave both lists empty.
            if (isPlayer)
            {
                heroData.id = one.heroModel.id;

                for (int j = 0; j < one.mSkillIdList.Count; j++)
                {
                    // Stores the mSkill value for each listed id that is present; ids missing from
                    // mSkill are skipped, so skillList can be shorter than mSkillIdList.
                    if (one.mSkill.ContainsKey(one.mSkillIdList[j]))
                        heroData.skillList.Add(one.mSkill[one.mSkillIdList[j]]);
                }

                for (int j = 0; j < one.mEquip.Count; j++)
                {
                    EquipData equip = one.mEquip[j];
                    EquipRecord equipRecord = new EquipRecord();
                    equipRecord.position = equip.mPosition;
                    equipRecord.equipid = equip.mID;
                    equipRecord._fumo_grade = equip.mEnchantingLevel;

                    heroData.equipList.Add(equipRecord);
                }
            }
            else
            {
                heroData.id = one.monsterModel.id;
            }
            // Opponents always go to RightHeroList.
            replayData.RightHeroList.Add(heroData);

        }
    }

    /// <summary>
    /// 战斗开始时记录角色数据
    /// </summary>
    /// <param name="playerList"></param>
    public void RecordPlayer(List<HeroCore> playerList)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            HeroRecord heroData = new HeroRecord();
            HeroCore one = playerList[i];
            // Player heroes are keyed by mTemplate_id rather than by a model id.
            heroData.id = one.mTemplate_id;
            heroData.level = one.mLevel;
            heroData.quality = one.mQuality;
            heroData.star = one.mStar;
            heroData.skillList = new List<int>();
            for (int j = 0; j < one.mSkillIdList.Count; j++)
            {
                if (one.mSkill.ContainsKey(one.mSkillIdList[j]))
                    heroData.skillList.Add(one.mSkill[one.mSkillIdList[j]]);
            }

            heroData.equipList = new List<EquipRecord>();
            for (int j = 0; j < one.mEquip.Count; j++)
            {
                EquipData equip = one.mEquip[j];
                EquipRecord equipRecord = new EquipRecord();
                equipRecord.position = equip.mPosition;
                equipRecord.equipid = equip.mID;
                equipRecord._fumo_grade = equip.mEnchantingLevel;

                heroData.equipList.Add(equipRecord);
            }
            // Players always go to LeftHeroList.
            replayData.LeftHeroList.Add(heroData);
        }
    }
}

/// <summary>
/// 录像回放的整体数据
/// </summary>
public class ReplayModel
{
    /// <summary>
    /// 保存己方英雄信息
    /// </summary>
    public List<HeroRecord> LeftHeroList;
    /// <summary>
    /// 保存敌方英雄信息
    /// </summary>
    public List<HeroRecord> RightHeroList;
    /// <summary>
    /// 战斗结果
    /// </summary>
    public bool isWin = true;
    /// <summary>
    /// 是否玩家
    /// </summary>
    public bool isPlayer = true;

    /// <summary>
    /// Starts with empty lists so Record can append; both flags keep their default of true.
    /// </summary>
    public ReplayModel()
    {
        LeftHeroList = new List<HeroRecord>();
        RightHeroList = new List<HeroRecord>();
    }

    /// <summary>
    /// On empty data both lists stay null and both flags stay true. Missing trailing sections are
    /// skipped, and any non-numeric number field makes int.Parse throw a FormatException.
    /// </summary>
    public ReplayModel(byte[] data)
    {
        // Encoding.Default maps the bytes to text, which is then split on '#' in the fixed order
        // win, left, right, isPlayer.
        string strValues = Encoding.Default.GetString(data);
        if (strValues.Length > 0)
        {
            string[] sArray = strValues.Split('#');
            int index = 0;
            //判断结算，1胜利
            if (sArray.Length > index)
                isWin = int.Parse(sArray[index]) == 1 ? true : false;
            index++;
            if (sArray.Length > index)
            {
                LeftHeroList = new List<HeroRecord>();
                string[] leftarray = sArray[index].Split('+');
                for (int i = 0; i < leftarray.Length; i++)
                {
                    LeftHeroList.Add(new HeroRecord(leftarray[i]));
                }
            }
            index++;
            if (sArray.Length > index)
            {
                RightHeroList = new List<HeroRecord>();
                string[] rightarray = sArray[index].Split('+');
                for (int i = 0; i < rightarray.Length; i++)
                {
                    RightHeroList.Add(new HeroRecord(rightarray[i]));
                }
            }
            index++;
            if (sArray.Length > index)
            {
                //判断玩家0玩家1敌人
                isPlayer = int.Parse(sArray[index]) == 1 ? true : false;
            }
        }
    }

    /// <summary>
    /// Example: a win, left hero 5,10,3,2 with skills 7 and 8 and one item 1$100$2, and right
    /// monster 9 at level 4 with no skills or items, with isPlayer false, gives
    /// 1#5,10,3,2,7-8,1$100$2#9,4,0,1,,#0.
    /// </summary>
    public byte[] Get()
    {
        // The empty string turns the 1 or 0 into text before the '#' char is appended.
        string str = (isWin ? 1 : 0) + "" + '#';
        for (int i = 0; i < LeftHeroList.Count; i++)
        {
            str += LeftHeroList[i].GetString();
            // Separators go only between items, so an empty list leaves an empty section between
            // the '#' marks.
            if (i != LeftHeroList.Count - 1)
            {
                str += "+";
            }
        }
        str += '#';
        for (int i = 0; i < RightHeroList.Count; i++)
        {
            str += RightHeroList[i].GetString();
            if (i != RightHeroList.Count - 1)
            {
                str += "+";
            }
        }
        str += '#';
        str += (isPlayer ? 1 : 0) + "";
        Debug.Log(str);
        // The text holds only digits, signs and separators, so each char becomes one ASCII byte.
        byte[] bytes = Encoding.ASCII.GetBytes(str.ToString());
        Debug.Log(bytes.Length);
        return bytes;
    }
}

/// <summary>
/// 出战单位详细
/// </summary>
public class HeroRecord
{
    public int id;
    public int level;
    public int star;
    public int quality;
    /// <summary>
    /// 保存技能状态
    /// </summary>
    public List<int> skillList;
    /// <summary>
    /// 保存装备状态
    /// </summary>
    public List<EquipRecord> equipList;

    public HeroRecord()
    {
    }

    /// <summary>
    /// Parses the id,level,star,quality,skills,items form written by GetString; fields past the end
    /// of the text stay at zero or null.
    /// </summary>
    public HeroRecord(string data)
    {
        string[] heroArray = data.Split(',');
        int index = 0;
        if (heroArray.Length > index)
            id = int.Parse(heroArray[index]);
        index++;
        if (heroArray.Length > index)
            level = int.Parse(heroArray[index]);
        index++;
        if (heroArray.Length > index)
            star = int.Parse(heroArray[index]);
        index++;
        if (heroArray.Length > index)
            quality = int.Parse(heroArray[index]);
        index++;
        if (heroArray.Length > index)
        {
            string[] skillArray = heroArray[index].Split('-');
            skillList = new List<int>();
            // An empty skills field splits into one empty string, which this check turns into an
            // empty list instead of passing '' to int.Parse.
            if (skillArray[0].Length > 0)
            {
                for (int i = 0; i < skillArray.Length; i++)
                {
                    skillList.Add(int.Parse(skillArray[i]));
                }
            }
        }
        index++;
        if (heroArray.Length > index)
        {
            string[] equipArray = heroArray[index].Split('!');
            equipList = new List<EquipRecord>();
            // As with skills, an empty items field yields an empty list.
            if (equipArray[0].Length > 0)
            {
                for (int i = 0; i < equipArray.Length; i++)
                {
                    equipList.Add(new EquipRecord(equipArray[i]));
                }
            }
        }
    }

    /// <summary>
    /// Both lists must be non-null; an empty list leaves its field empty, so a monster gives for
    /// example 9,4,0,1,,.
    /// </summary>
    public string GetString()
    {
        string temp = string.Empty;
        for (int i = 0; i < skillList.Count; i++)
        {
            temp += skillList[i];
            if (i != skillList.Count - 1)
            {
                temp += "-";
            }
        }

        string temp2 = string.Empty;
        for (int i = 0; i < equipList.Count; i++)
        {
            temp2 += equipList[i].Get();
            if (i != equipList.Count - 1)
            {
                temp2 += "!";
            }
        }

        return id + "," + level + "," + star + "," + quality + "," + temp + "," + temp2;
    }
}

/// <summary>
/// 出战装备
/// </summary>
public class EquipRecord
{
    public int position;
    public int equipid;
    public int _fumo_grade;

    public EquipRecord()
    {
    }

    /// <summary>
    /// Reads position$equipid$grade; missing trailing fields stay zero.
    /// </summary>
    public EquipRecord(string data)
    {
        string[] equipArray = data.Split('$');
        int index = 0;
        if (equipArray.Length > index)
            position = int.Parse(equipArray[index]);
        index++;
        if (equipArray.Length > index)
            equipid = int.Parse(equipArray[index]);
        index++;
        if (equipArray.Length > index)
            _fumo_grade = int.Parse(equipArray[index]);
    }

    public string Get()
    {
        // Example: position 1, id 100 and grade 2 give 1$100$2, which the string constructor reads
        // back.
        return position + "$" + equipid + "$" + _fumo_grade;
    }
}
