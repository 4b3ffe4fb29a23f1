/*
 * Tracks one hero skill's cooldown in a PvP match. The owner calls update each frame to count
 * cdTime down and show the remaining time in the skill's HUD slot. Before casting, the owner
 * checks cdCondition and castCondition. On a cast, resetCdTime restarts the timer. The restart
 * length is the base cd_time adjusted by the owner's skill cooldown rate, which is read from the
 * shared PlayerStatusController.
 */
using UnityEngine;

public class PvpHeroSkillBase 
{
    public OrcSkillModel skillModel { get; set; }
    public int SkillLevel { get; set; }
    /// <summary>
    /// Seconds left before the skill is ready, and zero or below means ready; it can end slightly
    /// negative because update subtracts a whole frame's time.
    /// </summary>
    protected float cdTime;
    protected float initCdMaxTime;

    private PlayerStatusController statusCtrl;
    private int skillIndex;
    public PvpHeroSkillBase(PlayerStatusController statusCtrl, OrcSkillModel pSkillModel, int pSkillLevel, int pSkillIndex) 
    {
        this.statusCtrl = statusCtrl;
        this.skillModel = pSkillModel;
        this.initCdMaxTime = pSkillModel.cd_time;
        this.cdTime = 0;
        this.SkillLevel = pSkillLevel;
        this.skillIndex = pSkillIndex;
    }
    
    public void update() 
    {
        // Works only while cooling down, and the HUD slot at skillIndex is sent the remaining time
        // every frame.
        if (cdTime > 0) 
        {
            cdTime -= Time.deltaTime;
            PvpUiSkill pvpSkill = UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).getUiSkill(skillIndex);
            pvpSkill.update(cdTime);
        }
    }

    public virtual bool cdCondition() 
    {
        bool b = true;
        if (this.skillModel.ui_show == 1)
        {
            // Skills whose ui_show is 1 also need the owner's mySp to be at least 1000.
            b = statusCtrl.mySp >= 1000 && this.cdTime <= 0;
        }
        else 
        {
            b = this.cdTime <= 0;
        }
        return b;
    }

    public virtual bool castCondition() 
    {
        bool b = false;
        foreach (OrcBuffBase buffbase in statusCtrl.buffList) 
        {
            if (buffbase is SlientDeBuff) 
            {
                b = true;
                break;
            }
        }
        // A SlientDeBuff blocks every skill except the one at index 0.
        if (b && skillIndex > 0) 
        {
            return false;
        }
        return true;
    }

    public void addCdTime(float addTime) 
    {
        cdTime += addTime;
    }

    /// <summary>
    /// 当施法时 技能重置CD  cdTime计算接口
    /// </summary>
    public void resetCdTime() 
    {
        float cdRate = statusCtrl.getSkillCdRate();
        float jiacheng = 0f;
        // A rate above 1 adds 0.6 s per unit and a rate below 1 subtracts 4 s per unit: with a
        // base of 5 s, rate 1.5 gives 5.3 s and rate 0.75 gives 4 s.
        if (cdRate > 1)
        {
            jiacheng = (cdRate - 1) * 0.6f;
        }
        else if (cdRate < 1) 
        {
            jiacheng = (cdRate - 1) * 4f;
        }
        cdTime = initCdMaxTime + jiacheng;
    }

    public float getCdTime() 
    {
        // Uses the same formula as resetCdTime but only returns the value, leaving cdTime
        // unchanged.
        float cdRate = statusCtrl.getSkillCdRate();
        float jiacheng = 0f;
        if (cdRate > 1)
        {
            jiacheng = (cdRate - 1) * 0.6f;
        }
        else if (cdRate < 1)
        {
            jiacheng = (cdRate - 1) * 4f;
        }
        return (initCdMaxTime + jiacheng);
    }

    public void setCdTime(float newTime) 
    {
        this.cdTime = newTime;
    }

    public void exit() 
    {
    }
}
