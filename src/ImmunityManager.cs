/*
 * Keeps each hero's list of immunities and decides whether an incoming attribute change or buff is
 * blocked. InitMonster fills a monster's list from the id string on its MonsterModel. Add and
 * Remove edit the list of a hero found by player id through PlayerCore, and the IsImmunity
 * overloads scan that list. A match can spend a limited count and then rolls a chance that grows
 * with the hero's level. A block shows a purple floating tip above the hero.
 */
using System.Collections.Generic;

public class ImmunityManager : Singleton<ImmunityManager>
{
    /// <summary>
    /// Holds the most recent localized tip text shown when an attribute change is blocked; only the
    /// attribute check writes it.
    /// </summary>
    string immunityStr = string.Empty;

    /// <summary>
    /// Buff types covered by a control immunity (buff == ControlBuff); a unit holding one blocks
    /// every entry here without spending a count or rolling a chance.
    /// </summary>
    List<int> controlList = new List<int>() {
        (int)BuffType.Stun, 
        (int)BuffType.Fixed, 
        (int)BuffType.Taunt,
        5,
        (int)BuffType.Fear,            
        (int)BuffType.Charmed,            
        (int)BuffType.Blind, 
        (int)BuffType.Sleep,      
        (int)BuffType.Resolve};

    public ImmunityManager()
    {
    }
    /// <summary>
    /// Requires a non-null MonsterModel; a null hero or an empty immunity string skips setup. Ids
    /// are appended without the replace check that Add performs, so a repeated id gives two
    /// entries.
    /// </summary>
    public void InitMonster(HeroCore heroCore, MonsterModel monster)
    {
        if (heroCore != null && monster.immunity != string.Empty)
        {
            List<int> idLIst = CFTools.AddIntList(monster.immunity);
            if (idLIst != null)
            {
                for (int i = 0; i < idLIst.Count; i++)
                {
                    ImmunityModel immunityModel = CTable<int, ImmunityModel, ImmunityList>.Find(idLIst[i]);
                    // An entry whose id is 0 is taken as a failed lookup and is only logged.
                    if (immunityModel.id != 0)
                    {
                        heroCore.ImmunityList.Add(immunityModel);
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("Error immunity string or id.  monsterid is:" + monster.id + "  immunity id: " + idLIst[i]);                       
                    }
                }
            }
        }
    }
    public void Add(int playerid, int immunityid)
    {
        // Id 0 is ignored before any table lookup is made.
        if (immunityid == 0) {
            return;
        }
        ImmunityModel immunityModel = CTable<int, ImmunityModel, ImmunityList>.Find(immunityid);
        this.Add(playerid, immunityModel);
    }
    public void Add(int playerid, ImmunityModel immunity)
    {
        // Nothing happens if no hero has this player id.
        HeroCore heroCore = PlayerCore.Instance.FindHero(playerid);
        if (heroCore != null)
        {
            bool isReplace = false; //免疫状态替换标志
            // The loop does not stop at the first match, so every entry with the same id is
            // overwritten. A reapplied immunity therefore restarts its count and chance instead of
            // stacking.
            for (int i = 0; i < heroCore.ImmunityList.Count; i++)
            { 
                ImmunityModel im = heroCore.ImmunityList[i];
                if(im.id == immunity.id)
                {
                    heroCore.ImmunityList[i] = immunity;
                    isReplace = true;
                }
            }

            if(!isReplace)
            {
                heroCore.ImmunityList.Add(immunity);
            }
        }
    }
    public void Remove(int playerid, int immunityid)
    {
        if (immunityid == 0)
        {
            return;
        }
        HeroCore heroCore = PlayerCore.Instance.FindHero(playerid);
        if (heroCore != null  && heroCore.ImmunityList != null)
        {
            // Walking backward lets RemoveAt drop every entry with this id without skipping the
            // element that slides into the freed index.
            for (int i = heroCore.ImmunityList.Count - 1; i > -1;i--)
            {
                if (heroCore.ImmunityList[i].id == immunityid)
                {
                    heroCore.ImmunityList.RemoveAt(i);
                }
            }
        }

    }
    public bool IsImmunity(HeroCore heroCore, AttributeType attributeType, int PlusMinus)
    {
        if (heroCore == null)
        {
            return false;
        }
        // Only the sign matters: a positive value matches entries with plusminus 1, and zero or a
        // negative value matches -1, so 0 counts as a decrease.
        if (PlusMinus > 0)
        {
            PlusMinus = 1;
        }
        else
        {
            PlusMinus = -1;
        }
        // The first entry that matches both attribute and sign decides the answer; later entries
        // are not checked.
        for (int i = 0; i < heroCore.ImmunityList.Count; i++)
        {
            ImmunityModel immunity = heroCore.ImmunityList[i];
            int attributeTypeTemp = (int)attributeType;
            if (immunity.attribute == attributeTypeTemp && immunity.plusminus == PlusMinus)
            {
                // Each check spends one use, and the entry is stored back into the list so the
                // lower count is kept. Once the count reaches 0 the effect goes through and the
                // entry stays in the list. For example, a count of 2 allows a roll only on the
                // first check.
                if (immunity.isCount == 1) //如果免疫次数控制
                {
                    --immunity.count;

                    heroCore.ImmunityList[i] = immunity; //值 改变需同步 数据

                    if (immunity.count <= 0)
                    {
                        return false; //规定次数内直接 影响
                    }
                }

                // Random.value lies in [0,1], and the block happens when it is at most probability
                // + probability_two × level. With 0.2, 0.01 and level 10 the threshold is 0.3, so
                // a roll of 0.25 blocks and 0.4 does not. A threshold of 1 or more always blocks.
                if (UnityEngine.Random.value > immunity.probability + immunity.probability_two*heroCore.mLevel)
                {
                    heroCore.ImmunityList[i] = immunity; //否则值会改变  值 改变需同步 数据
                    return false;
                }
                else
                {
                    immunityStr = Locallanguage.Get("at_005");
                    TipManagerFont.Instance.Dequeue(heroCore.avatar.HeaderPos(), immunityStr, ColorDefault.c_immunity_purple);
                    return true;
                }
            }
        }

        return false;
    }
    /// <summary>
    /// An unknown player id gives a null hero and therefore false.
    /// </summary>
    public bool IsImmunity(int playerid, AttributeType attributeType, int PlusMinus)
    {
        HeroCore heroCore = PlayerCore.Instance.FindHero(playerid);
        return IsImmunity(heroCore, attributeType, PlusMinus);
    }
    public bool IsImmunity(int playerid, BuffType buffType)
    {
        HeroCore heroCore = PlayerCore.Instance.FindHero(playerid);
        if (heroCore == null)
        {
            return false;
        }
        string textname = string.Empty;
        // Entries are checked in order. The first one that is either a control immunity covering
        // this buff type or names this exact buff type decides the result.
        for (int i = 0; i < heroCore.ImmunityList.Count; i++)
        {
            ImmunityModel immunity = heroCore.ImmunityList[i];
            // A control immunity blocks without spending a count or rolling a chance.
            if (immunity.buff == (int)BuffType.ControlBuff && controlList.Contains((int)buffType))   //免疫控制类型，免疫硬直
            {
                textname = Locallanguage.Get("at_005");
                TipManagerFont.Instance.Dequeue(heroCore.avatar.HeaderPos(), textname, ColorDefault.c_immunity_purple);
                return true;
            }           
            if (heroCore.ImmunityList[i].buff == (int)buffType)
            {
                // Count and chance work exactly as in the attribute check.
                if (immunity.isCount == 1) //如果免疫次数控制
                {
                    --immunity.count;

                    heroCore.ImmunityList[i] = immunity; //值 改变需同步 数据

                    if (immunity.count <= 0)
                    {
                        return false; //规定次数内直接 影响
                    }
                }

                if (UnityEngine.Random.value > immunity.probability + immunity.probability_two * heroCore.mLevel)
                {
                    heroCore.ImmunityList[i] = immunity; //否则值会改变  值 改变需同步 数据
                    return false;
                }
                else
                {
                    textname = Locallanguage.Get("at_005");
                    TipManagerFont.Instance.Dequeue(heroCore.avatar.HeaderPos(), textname, ColorDefault.c_immunity_purple);
                    return true;
                }
            }
        }
        return false;
    }

}
