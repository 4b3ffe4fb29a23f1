/*
 * Holds the enchanting screen's state and turns server replies into UI broadcasts. Both reply
 * handlers copy position, grade and progress from the reply's equip info and adjust progress when
 * the grade reaches maxLevel. The manual handler then publishes its refresh messages at once. The
 * auto handler publishes a fore-show message and sends its refresh batch 0.3 seconds later through
 * TimerAction. SetPlusExpectedProgress and SetMinusExpectedProgress move the predicted progress
 * and recordValue as materials are added or removed. maxLevel, mEnchantingMax and
 * mEnchantingMaxTop are read but not assigned in this class.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.equip; //EquipModule;
using game.module.question; //PushItem;

public class FuMoCore : Singleton<FuMoCore> {

     public bool isInitial;
     public int selectedHeroId;
     public int heroId;             //被操作的英雄ID
     public int FuMoMaterialOrder;      //附魔材料在List中的Order
     public int heChengBagOrder;        //合成包中的材料Order
     public int mEnchantingProgress;    //附魔进度的值
     public int mEnchantingCurProgress; //当前附魔进度的值
     public int mEnchantingMax;         //附魔进度最大的值
     public int mEnchantingCurMax;      //当前等级附魔进度显示最大的值
	 public int mEnchantingMaxTop; 	//满级时显示的进度值
	 public int mEnchantingLevel;       //附魔等级
     public int mEnchantingCurLevel;    //当前附魔等级   
     public int equipPosition;          //被附魔的孔位
     public int recordValue;            //纪录一次进度条剩余的值
     public int MaterialUsedCount;      //附魔材料已经使用的数量
     public int maxLevel;

     public int MaterialCount;          //当前附魔材料的当前数量
     public bool IsTrue;                //附魔材料是否已经足够了.
     public bool IsFull;                //物品栏满了吗
     public bool isShowTips;            //判断提示框能否显示
	/// <summary>
	/// Starts at 1 and is reset to 1 on every auto-enchant reply.
	/// </summary>
	public int recordTimes = 1;
     public EquipData recordEquipData;  //某种装备的数据信息
     public int recordTemplate_id;      // equipData数据中selectEquip的template_id

     public List<GoHero> goHeroList = new List<GoHero>();   //获取所有英雄共用的数据结构List
     public List<GoMaterial> FuMoMaterialList = new List<GoMaterial>();  //附魔材料的数据
     public List<HeChengMaterial> goMaterialList = new List<HeChengMaterial>(); //合成界面需要的List，物品模板套用的Struct
     public List<TuJianMaterial> TuJianList = new List<TuJianMaterial>(); //合成界面需要的List，物品模板套用的Struct

     //操作附魔相关
	
    #region 协议群

    public void ReceiveS2CFuMo(game.module.equip.S2CFuMo msg)      //{hid:string, equip_info:EquipData}
    {
        SoundManager.Instance.Play(619);
        equipPosition = msg.equip_info.position;
        mEnchantingProgress = msg.equip_info.fumo_progress;     //附魔进度                                              //更新附魔等级
        mEnchantingLevel = msg.equip_info.fumo_grade;
        mEnchantingCurProgress = msg.equip_info.fumo_progress;  //当前附魔进度，在附魔等级不增加的时候，只有这个进度会增加
        mEnchantingCurLevel = msg.equip_info.fumo_grade;        //当前附魔进度条上得到的当前附魔等级
        // At max grade the manual reply resets both progress values to 0, while the auto reply
        // sets them to mEnchantingMaxTop.
        if (maxLevel == msg.equip_info.fumo_grade)              //当进度条满后，点击附魔进度满
        {
            mEnchantingProgress = 0;
            mEnchantingCurProgress = 0;
        }
        Messenger<FuMoRefreshCurAttributeMsg>.Invoke(FuMoChannel.Get(FuMoMsg.RefreshCurAttribute), new FuMoRefreshCurAttributeMsg());
        Messenger<FuMoResetMaterialNumberMsg>.Invoke(FuMoChannel.Get(FuMoMsg.ResetMaterialNumber), new FuMoResetMaterialNumberMsg());
		Messenger<FuMoRefreshAttributeMsg>.Invoke(FuMoChannel.Get(FuMoMsg.RefreshAttribute),new FuMoRefreshAttributeMsg());
    }

    public void ReceiveS2CFumoAuto(game.module.equip.S2CFumoAuto msg)      //{hid:string, equip_info:EquipData}
    {
        SoundManager.Instance.Play(619);
		recordTimes = 1;
        Messenger<FuMoAutoForeShowMsg>.Invoke(FuMoChannel.Get(FuMoMsg.FuMoAutoForeShow), new FuMoAutoForeShowMsg());
        equipPosition = msg.equip_info.position;
        mEnchantingProgress = msg.equip_info.fumo_progress;     //附魔进度                                              //更新附魔等级
        mEnchantingLevel = msg.equip_info.fumo_grade;
        mEnchantingCurProgress = msg.equip_info.fumo_progress;  //当前附魔进度，在附魔等级不增加的时候，只有这个进度会增加
        mEnchantingCurLevel = msg.equip_info.fumo_grade;        //当前附魔进度条上得到的当前附魔等级
        if (msg.equip_info.fumo_grade == maxLevel)              //当进度条满后，点击附魔进度满
        {
			mEnchantingProgress = mEnchantingMaxTop;
            mEnchantingCurProgress = mEnchantingMaxTop;
        }
        // Deferred so listeners handle the fore-show message before the refresh, full-or-not and
        // auto-refresh messages.
        SingletonUnity<TimerAction>.Instance.DoAction(0.3f, FumoAuto);
    }

    private void FumoAuto()
    {
        Messenger<FuMoRefreshCurAttributeMsg>.Invoke(FuMoChannel.Get(FuMoMsg.RefreshCurAttribute), new FuMoRefreshCurAttributeMsg());
        Messenger<FuMoResetMaterialNumberMsg>.Invoke(FuMoChannel.Get(FuMoMsg.ResetMaterialNumber), new FuMoResetMaterialNumberMsg());
        Messenger<FuMoAutoRefreshMsg>.Invoke(FuMoChannel.Get(FuMoMsg.AutoRefresh), new FuMoAutoRefreshMsg());
        Messenger<FuMoAutoFullOrNotMsg>.Invoke(FuMoChannel.Get(FuMoMsg.FuMoAutoFullOrNot), new FuMoAutoFullOrNotMsg());
    }

     public void ReceiveS2CHechengEquip(game.module.equip.S2CHechengEquip msg)   //{item:ItemInfo}
     {
         Messenger<FuMoHeChengMsg>.Invoke(FuMoChannel.Get(FuMoMsg.FuMoHeCheng), new FuMoHeChengMsg());
     }

     #endregion

     //刷新writeLabel
    public void SetPlusExpectedProgress(int value)
    {
        // Both values rise by the same amount, and no upper limit is checked here.
        recordValue += value;        //纪录值
        mEnchantingProgress += value;
		Messenger<FuMoRefreshAttributeMsg>.Invoke(FuMoChannel.Get(FuMoMsg.RefreshAttribute),new FuMoRefreshAttributeMsg());
    }
     public void SetMinusExpectedProgress(int value)
    {
		// The branch is chosen from progress before subtracting. Example with max 100: progress
		// 120 minus 30 gives 90, which drops below max and publishes FuMoMax. Progress of exactly
		// 100 always publishes FuMoCritical. Below max, the attribute refresh is always published.
		if (mEnchantingProgress > mEnchantingMax)
        {
            recordValue -= value;        //纪录值
            mEnchantingProgress -= value;
			if(mEnchantingProgress < mEnchantingMax){
				Messenger<FuMoMaxMsg>.Invoke(FuMoChannel.Get(FuMoMsg.FuMoMax), new FuMoMaxMsg());
			}
			if (mEnchantingProgress <= 0)
			{
				Messenger<FuMoRefreshAttributeMsg>.Invoke(FuMoChannel.Get(FuMoMsg.RefreshAttribute), new FuMoRefreshAttributeMsg());
			}
        }
		else if(mEnchantingProgress == mEnchantingMax)
		{
			recordValue -= value;        //纪录值
            mEnchantingProgress -= value;
			Messenger<FuMoCriticalMsg>.Invoke(FuMoChannel.Get(FuMoMsg.FuMoCritical), new FuMoCriticalMsg());
			if (mEnchantingProgress <= 0)
			{
				Messenger<FuMoRefreshAttributeMsg>.Invoke(FuMoChannel.Get(FuMoMsg.RefreshAttribute), new FuMoRefreshAttributeMsg());
			}
		}
		else
        {
            recordValue -= value;        //纪录值
            mEnchantingProgress -= value;
			Messenger<FuMoRefreshAttributeMsg>.Invoke(FuMoChannel.Get(FuMoMsg.RefreshAttribute),new FuMoRefreshAttributeMsg());
        }
    }

}
