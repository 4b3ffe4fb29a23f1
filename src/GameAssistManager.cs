/*
 * Static helpers that read the cached player record in NetData and the config tables. They gate
 * modules by player level, run the energy purchase dialog chain and report currency balances. They
 * also keep the lobby badge counts in GameCore and sort hero lists for several screens. DoEnergy
 * leads into DoBuyEnergy, which calls DoRecharge. The purchase request is sent only when
 * DoRecharge reports enough diamonds. SetMainTipsCount stores a count and schedules
 * MainTipsDispatcher to broadcast it. Every sort method reorders the list it is given in place and
 * returns that same instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using game.module;
using game.module.question;
using game.module.equip;

public class GameAssistManager : Singleton<GameAssistManager>
{
	/// <summary>
	/// 获取操作权限：隐藏 返回：是否显示
	/// </summary>
	public static bool GetModuleCanOpen(PartType partType)
	{
		// The level check runs only when the looked-up model has a nonzero id. If player data is
		// not loaded yet, it is skipped as well, so the module counts as open.
		SystemModuleModel model = Singleton<SystemModuleCore>.Instance.GetModuleModel(partType);
		if (model.id != 0)
		{
			if (NetData.mPlayerData != null && model.lv > NetData.mPlayerData.mLevel)
			{
				// Tells the player the required level before refusing. The tip text is filled with
				// the module's translated name and that level.
				Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("co_031", Locallanguage.Get(model.translation_name), model.lv));
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// 获取操作权限：隐藏 返回：是否显示(无提示)
	/// </summary>
	public static bool GetModuleCanOpenNoMsg(PartType partType)
	{
		// Same rule as GetModuleCanOpen but without the alert, so it can be called while building
		// UI without popping messages.
		SystemModuleModel model = Singleton<SystemModuleCore>.Instance.GetModuleModel(partType);
		if (model.id != 0)
		{
			if (NetData.mPlayerData != null && model.lv > NetData.mPlayerData.mLevel)
			{
				return false;
			}
		}
		return true;
	}

	public static void DoEnergy(Callback OkCallback = null, Callback CancelCallback = null)
	{
		// The extra confirmation appears only when current energy plus 120 exceeds the
		// TiliMaxLimit setting. For example, 50 energy with a limit of 150 gives 170, so the
		// player must confirm before the buy dialog opens. Otherwise DoBuyEnergy runs straight
		// away.
		if (NetData.mPlayerData.mEnergy + 120 > Singleton<OtherCore>.Instance.GetInt(OtherRatioType.TiliMaxLimit))//如果充满了 不弹出该提示
		{
			Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("co_073"), (AlertBtnType alertBtnType) =>
			{
				if (alertBtnType != AlertBtnType.Yes)
					return;
				else
					DoBuyEnergy(OkCallback, CancelCallback);
			});
		} 
		else
		{
			DoBuyEnergy(OkCallback, CancelCallback);
		}
	}

	/// <summary>
	/// 扣除元宝逻辑判断
	/// </summary>
	public static void DoBuyEnergy(Callback OkCallback = null, Callback CancelCallback = null) 
	{
		int buyCount = NetData.mPlayerData.mBuyStrengthCount;
		// Once today's purchase count reaches the VIP limit, only a notice is shown. OkCallback
		// still runs when it closes, and no request is sent.
		if (buyCount >= VipCore.GetEnergyBuyLimitNumber)
		{
			Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_hero_18"), () => 
			{
				if (OkCallback != null)
				{
					OkCallback();
				}
			});
			return;
		}
		// The dialog shows the price of the next purchase (buyCount + 1), the purchases already
		// made and the limit. For example, after 2 buys it prices buy number 3.
		Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("co_039", VipCore.GetBuyEnergyMoney(buyCount + 1), 
			buyCount, VipCore.GetEnergyBuyLimitNumber), (AlertBtnType alertBtnType) => 
			{
				if (alertBtnType == AlertBtnType.Cancel)
				{
                    if (CancelCallback != null)
                        CancelCallback();
                }
				else if (alertBtnType == AlertBtnType.Yes)
				{
					// DoRecharge returns true when diamonds are short and it has already shown the
					// recharge prompt. So the callback and the C2SBuyStrength request happen only
					// when the balance covers the price.
					if (!GameAssistManager.DoRecharge(VipCore.GetBuyEnergyMoney(buyCount + 1)))
					{
						if (OkCallback != null)
						{
							OkCallback();
						}
						Messenger<C2SBuyStrength>.Invoke(ClientNetEvent.C2SBuyStrength.ToString(), new C2SBuyStrength());
						// Set to false after a purchase request is sent.
						Singleton<GameCore>.Instance.TiLiHasTip = false;
					}
				}
			});
	}
	/// <summary>
	/// 充值
	/// </summary>
	public static bool DoRecharge(int needDiamond, Callback CancelCallback = null)
	{
		// Returns true when the player lacks diamonds, meaning the caller must stop. For example,
		// needing 50 with 30 held shows a shortfall of 20, and Yes jumps to the Recharge part.
		// Returns false, with no UI, when the balance is enough.
		if (NetData.mPlayerData.mDiamond < needDiamond)
		{
			Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_base24", needDiamond - NetData.mPlayerData.mDiamond), (AlertBtnType alertBtnType) => 
			{
				if (alertBtnType == AlertBtnType.Cancel)
				{
					if (CancelCallback != null)
						CancelCallback();
				}
				else if (alertBtnType == AlertBtnType.Yes)
				{
					Singleton<GameStatus>.Instance.Go(PartType.Recharge);
				}
			}, Locallanguage.Get("bu_008"));
			return true;
		}
		return false;
	}

	public static void DoAlertRechargeHandler(AlertBtnType btnType)
	{
		if (btnType == AlertBtnType.Yes)
		{
			// Alert handler that opens the Recharge part only on Yes; other buttons do nothing.
			Singleton<GameStatus>.Instance.Go(PartType.Recharge);
		}
	}

	/// <summary>
	/// 获取属性名
	/// </summary>
	public static string GetAttributeName(AttributeType attributeType)
	{
		// The localization key is "at_" followed by the enum member's name, so renaming an
		// AttributeType member changes which text is fetched.
		return Locallanguage.Get("at_" + attributeType.ToString());
	}
	/// <summary>
	/// 获取货币数量
	/// </summary>
	public static int GetMoney(game.module.question.PropertyType propertyType)
	{
		// Covers five currency kinds; any other PropertyType gives 0 rather than an error.
		if (propertyType == game.module.question.PropertyType.COINS)
		{
			return NetData.mPlayerData.mGold;
		}
		else if (propertyType == game.module.question.PropertyType.DIAMONDS)
		{
			return NetData.mPlayerData.mDiamond;
		}
		else if (propertyType == game.module.question.PropertyType.SKY_COIN)
		{
			return NetData.mPlayerData.mCoinSky;
		}
		else if (propertyType == game.module.question.PropertyType.COURAGE_COIN)
		{
			return NetData.mPlayerData.mCoinCourage;
		}
		else if (propertyType == game.module.question.PropertyType.JUSTICE_COIN)
		{
			return NetData.mPlayerData.mCoinJustice;
		}
		return 0;
	}
	/// <summary>
	/// 获取货币数量
	/// </summary>
	public static int GetMoney(int id)
	{
		// Numeric ids 1000 to 1004 map to the same five balances, in the same order as the
		// PropertyType overload; any other id gives 0.
		if (id == 1000)
		{
			return NetData.mPlayerData.mGold;
		}
		else if (id == 1001)
		{
			return NetData.mPlayerData.mDiamond;
		}
		else if (id == 1002)
		{
			return NetData.mPlayerData.mCoinSky;
		}
		else if (id == 1003)
		{
			return NetData.mPlayerData.mCoinCourage;
		}
		else if (id == 1004)
		{
			return NetData.mPlayerData.mCoinJustice;
		}
		return 0;
	}

    /// <summary>
    /// 通过副本移除当前Part,调转到主城并跳转指定Part
    /// </summary>
	public static void GoLobbyAndOpenUI(PartType partType, params object[] args)
    {
        // The current part is cleared before the lobby switch. The requested part opens only when
        // the 0.2 second timer fires, so it follows the lobby switch rather than racing it.
        GameStatus.CurrentPart.Clear();
        Singleton<GameStatus>.Instance.Go(PartType.Lobby);
        SingletonUnity<TimerAction>.Instance.DoAction(0.2f, delegate
        {
            Singleton<GameStatus>.Instance.Go(partType, args);
        });
	}

    public static void SetMainTipsCount(MainModuleType mainModuleType, PartType partType, int count, bool isReset = true)
    {
        // With isReset true the stored count is replaced; with false it is added to. For example,
        // a stored 3 plus count 2 gives 5. The entry is removed and re-added, so the result equals
        // a plain assignment.
        if (Singleton<GameCore>.Instance.MainTipsCountDic.ContainsKey((int)mainModuleType))
        {
            if (!isReset)
            {
                count += Singleton<GameCore>.Instance.MainTipsCountDic[(int)mainModuleType];
            }
            Singleton<GameCore>.Instance.MainTipsCountDic.Remove((int)mainModuleType);
        }
        Singleton<GameCore>.Instance.MainTipsCountDic.Add((int)mainModuleType, count);

        Singleton<TimerInterval>.Instance.Clear("SetMainTipsCount_NewMsgToMain");
        // Clears any timer under the base name, then schedules MainTipsDispatcher under a name
        // with a unique suffix from UIDTools. The final count and the part are packed into an
        // ActionParamer in a fixed order.
        Singleton<TimerInterval>.Instance.Add("SetMainTipsCount_NewMsgToMain" + UIDTools.SignUID("TimerInterval"), MainTipsDispatcher, new ActionParamer(mainModuleType, count, partType), 0, 1, 1);
    }

    private static void MainTipsDispatcher(ActionParamer actionParamer)
    {
        // Reads the parameters back by position (module, count, part), so this order must match
        // the ActionParamer built in SetMainTipsCount. Only count > 0 is broadcast, not the number
        // itself.
        MainModuleType mainModuleType = (MainModuleType)((int)actionParamer.paramers[0]);
        int count = (int)actionParamer.paramers[1];
        PartType partType = (PartType)((int)actionParamer.paramers[2]);
        Messenger<int, PartType, bool>.Invoke(MainChannel.Get("NewMsgToMain"), (int)mainModuleType, partType, count > 0 ? true : false);
    }
    /// <summary>
    /// 大厅按钮提示
    /// </summary>
    public static int GetMainTipsCount(MainModuleType mainModuleType)
    {
        // A missing module is inserted with 0 before reading, so this never throws on an unknown
        // key, but it does add an entry to the shared dictionary.
        if (!Singleton<GameCore>.Instance.MainTipsCountDic.ContainsKey((int)mainModuleType))
        {
            Singleton<GameCore>.Instance.MainTipsCountDic.Add((int)mainModuleType, 0);
        }
        return Singleton<GameCore>.Instance.MainTipsCountDic[(int)mainModuleType];
    }

    /// <summary>
    /// 进化需要碎片
    /// </summary>
    public static int GetEvolutionNeedFragmentNum(int heroId)
	{
		HeroInfo heroInfo = Singleton<PlayerCore>.Instance.FindHeroInfo(heroId);
		int fragementNum = 0;
		if(heroInfo != null)//进化
		{
			// For an owned hero, the OtherCore key comes from its evolution grade, capped at
			// mMaxStar - 1. For example, grade 3 with mMaxStar 6 gives (3 - 1) * 10 + 1300 = 1320.
			// At or above the cap, every grade reads the same key.
			int key = (Mathf.Min(heroInfo.evolution_grade, HeroCore.mMaxStar - 1) - 1) * 10 + 1300;
            fragementNum = Singleton<OtherCore>.Instance.GetInt(key);
		}
		else//招募
		{
			HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(heroId);
			ItemsTableData itemsTableData = Singleton<ItemsCore>.Instance.GetData(heroCore.heroModel.soul);
			// For a hero not yet owned, the soul item's function field is parsed into ints. The
			// last value is taken as the fragment count, or 0 if the list is empty.
			List<int> fragmentNumList = CFTools.AddIntList(itemsTableData.items.function);//获得招募需要的碎片数
            fragementNum = fragmentNumList.Count == 0 ? 0 : fragmentNumList[fragmentNumList.Count - 1];
		}
		return fragementNum;
	}

    /// <summary>
    /// 是否存在召唤道具获取界面
    /// </summary>
    /// <param name="id">进化物品id</param>
    public static bool GetHeroEvolutionItemSourceIsExist(int id)
    {
        HeChengModel itemSource = CTable<int, HeChengModel, HeChengList>.Find(id);
        // Reports no source only when both stage and text are empty. Either field alone being
        // filled counts as a source.
        if (itemSource.stage == string.Empty && itemSource.text == string.Empty)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// 克隆HeroInfo
    /// </summary>
    public static HeroInfo CloneHeroInfo(HeroInfo heroInfo)
    {
        // Copies only the fields listed here; anything else on HeroInfo keeps the defaults of a
        // new instance.
        HeroInfo newInfo = new HeroInfo();
        newInfo.level = heroInfo.level;
        newInfo.level_exp = heroInfo.level_exp;
        newInfo.advance_grade = heroInfo.advance_grade;
        newInfo.evolution_grade = heroInfo.evolution_grade;
        newInfo.template_id = heroInfo.template_id;
        newInfo.favor_level = heroInfo.favor_level;
        newInfo.favor_level_exp = heroInfo.favor_level_exp;
        // Skill levels are added one by one into the new object's own list rather than assigning
        // the source list reference.
        newInfo.skill_level.Clear();
        for (int i = 0; i < heroInfo.skill_level.Count; i++)
        {
            newInfo.skill_level.Add(heroInfo.skill_level[i]);
        }
        return newInfo;
    }

    /// <summary>
    /// 排序已拥有的英雄
    /// </summary>
    public static List<HeroInfo> HeroListSortToAlreadyHave(List<HeroInfo> list)
    {
        // Descending by level, then advance_grade, evolution_grade and level_exp. Full ties fall
        // back to ascending minrange from the HeroModel table. List.Sort is not stable, so heroes
        // equal on all of these may come out in any order.
        list.Sort(delegate(HeroInfo first, HeroInfo second) 
        {
            int returnValue = 0;
            int comparLevel = first.level.CompareTo(second.level);
            if (comparLevel != 0)
            {
                return -comparLevel;
            }
			else
			{
				int comPareAdvanceGrade = first.advance_grade.CompareTo(second.advance_grade);
				if (comPareAdvanceGrade != 0)
				{
					return -comPareAdvanceGrade;
				}
				else
				{
					int comPareLevelGrade = first.evolution_grade.CompareTo(second.evolution_grade);
					if (comPareLevelGrade != 0)
					{
						return -comPareLevelGrade;
					}
					else
					{
						int comPareLevelExperience = first.level_exp.CompareTo(second.level_exp);
						if (comPareLevelExperience != 0)
						{
							return -comPareLevelExperience;
						}
						else
						{
							int comPareMinrange;
							HeroModel firstModel = CTable<int, HeroModel, HeroList>.Find(first.template_id);
							HeroModel secondModel = CTable<int, HeroModel, HeroList>.Find(second.template_id);
							comPareMinrange = firstModel.minrange.CompareTo(secondModel.minrange);
							if (comPareMinrange != 0)
							{
								return comPareMinrange;
							}
							else
							{
								return returnValue;
							}
						}
					}
				}
			}
        });
        return list;
    }

	/// <summary>
	/// 排序已拥有的英雄（PVP之用）
	/// </summary>
	public static List<HeroInfo> PvpHeroListSortToAlreadyHave(List<HeroInfo> list)
	{
		list.Sort(delegate(HeroInfo first, HeroInfo second) 
		{
			int returnValue = 0;

			// The PvP order uses only evolution_grade (descending), then minrange (ascending).
			int comPareEvolutionGrade = first.evolution_grade.CompareTo(second.evolution_grade);
			if (comPareEvolutionGrade != 0)
			{
				return -comPareEvolutionGrade;
			}
			else
			{
				int comPareMinrange;
				HeroModel firstModel = CTable<int, HeroModel, HeroList>.Find(first.template_id);
				HeroModel secondModel = CTable<int, HeroModel, HeroList>.Find(second.template_id);
				comPareMinrange = firstModel.minrange.CompareTo(secondModel.minrange);
				if (comPareMinrange != 0)
				{
					return comPareMinrange;
				}
				else
				{
					return returnValue;
				}
			}
		});
		return list;
	}

    /// <summary>
    /// 排序英雄碎片未拥有
    /// </summary>
    public static List<HeroCore> HeroListSortToNotHave(List<HeroCore> list)
    {
        // Bubble sort of adjacent pairs, repeated list.Count times with every pass starting at
        // index 0. Heroes holding fragments stay ahead of those holding none, ordered by
        // owned/needed ratio descending, then minrange ascending. Heroes with no fragments follow,
        // ordered by needed count ascending, then minrange ascending.
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < list.Count; j++)
            {
                if ((j + 1) >= list.Count)
                {
                    break;
                }
                HeroCore vo = list[j];
                HeroCore behindVO = list[j + 1];
                HeroCore temp = list[j];

                // Ratios are rounded to 3 decimals before comparing. For example, 3/10 = 0.3 beats
                // 5/20 = 0.25 and keeps its place, while values that round equal fall through to
                // the minrange tie-break.
                double curFragRate = System.Math.Round(((float)vo.OwnFragmentCount / (float)vo.NeedFragmentCount), 3);
                double aftFragRate = System.Math.Round(((float)behindVO.OwnFragmentCount / (float)behindVO.NeedFragmentCount), 3);

                // A pair where the first hero has fragments and the second has none matches
                // neither branch, so the hero with fragments stays ahead.
                if ((vo.OwnFragmentCount == 0 && (vo.OwnFragmentCount < behindVO.OwnFragmentCount)) 
					|| (vo.OwnFragmentCount > 0 && behindVO.OwnFragmentCount > 0 && curFragRate < aftFragRate) 
					|| (vo.OwnFragmentCount > 0 && behindVO.OwnFragmentCount > 0 && curFragRate == aftFragRate && vo.heroModel.minrange > behindVO.heroModel.minrange))
                {
                    list[j] = list[j + 1];
                    list[j + 1] = temp;
                }
                else if (vo.OwnFragmentCount == behindVO.OwnFragmentCount 
					&& vo.OwnFragmentCount == 0 
					&& vo.NeedFragmentCount > behindVO.NeedFragmentCount 
					|| ((vo.OwnFragmentCount == behindVO.OwnFragmentCount && vo.OwnFragmentCount == 0 && vo.NeedFragmentCount == behindVO.NeedFragmentCount && vo.heroModel.minrange > behindVO.heroModel.minrange)))
                {
                    list[j] = list[j + 1];
                    list[j + 1] = temp;
                }
            }
        }
        return list;
    }

	/// <summary>
	/// 排序备战英雄编队
	/// </summary>
	public static List<HeroCore> HeroListSortToFormation(List<HeroCore> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			for (int j = 0; j < list.Count; j++)
			{
				if ((j + 1) >= list.Count)
				{
					break;
				}
				// Bubble sort into descending minrange; equal values are never swapped, so their
				// relative order is kept.
				if (list[j].heroModel.minrange < list[j + 1].heroModel.minrange)
				{
					HeroCore tempFormation = list[j];
					list[j] = list[j + 1];
					list[j + 1] = tempFormation;
				}
			}
		}
		return list;
	}

	/// <summary>
	/// 排序助阵未拥有
	/// </summary>
	public static List<HeroCore> HeroListSortToAssistNoActivated(List<HeroCore> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			// Classic bubble sort with a shrinking bound, so each pass settles the last unsorted
			// position.
			for (int j = 1; j < (list.Count - i); j++)
			{
				HeroCore firstHeroCore = list[j - 1];
				HeroCore secondHeroCore = list[j];
				// Cores with an mHeroInfo (owned heroes) are moved ahead of those without.
				if (firstHeroCore.mHeroInfo == null && secondHeroCore.mHeroInfo != null)
				{
					HeroCore temp = list[j - 1];
					list[j - 1] = list[j];
					list[j] = temp;
				}
				else if ((firstHeroCore.mHeroInfo != null && secondHeroCore.mHeroInfo != null) || (firstHeroCore.mHeroInfo == null && secondHeroCore.mHeroInfo == null))
				{
					// Within the same ownership group, the helper hero's template is searched in
					// the player's hero list by heroModel.helpid. Those whose helper is owned come
					// first, then ascending mProtoId.
					HeroInfo firstHelpHeroInfo = NetData.mHeroInfoList.Find((HeroInfo A) => { if (A.template_id == firstHeroCore.heroModel.helpid) { return true; } else { return false; } });
					HeroInfo secondHelpHeroInfo = NetData.mHeroInfoList.Find((HeroInfo A) => { if (A.template_id == secondHeroCore.heroModel.helpid) { return true; } else { return false; } });
					// && binds tighter than ||. A swap happens when only the second's helper is
					// owned, or when both are owned or both are missing and the first has the
					// larger mProtoId.
					if (firstHelpHeroInfo == null && secondHelpHeroInfo != null 
						|| ((firstHelpHeroInfo != null && secondHelpHeroInfo != null) || (firstHelpHeroInfo == null && secondHelpHeroInfo == null)) && firstHeroCore.mProtoId > secondHeroCore.mProtoId)
					{
						HeroCore temp = list[j - 1];
						list[j - 1] = list[j];
						list[j] = temp;
					}
				}
			}
		}
		return list;
	}
}
