/*
 * Shared state for hero selection. SelectHeroChannel builds message names with a "SelectHero_"
 * prefix. SelectHeroCore holds the defending formation, the enemy side and two display flags.
 * Either Init overload clears and refills the id list and the hero list, then reorders the hero
 * list by formation, while the id list keeps the input order. Each SetEnemyInfo overload fills one
 * enemy form, clears both first and stores the power value.
 */
using game.module.question;
using System.Collections.Generic;
using UnityEngine;

public class SelectHeroChannel {
	private const string channelName = "SelectHero";
	public static string Get(string childName) {
		// For example, Get("Open") returns "SelectHero_Open".
		return channelName + "_" + childName;
	}
}

public class SelectHeroCore : Singleton<SelectHeroCore> {
	public ActionDelegate Battle_Handle;
	public int position;
	public int battleForce;
	public bool isHaveBar;//true 自己阵型 false 对方阵型
	public bool isShowEnemy;//true 显示敌方 false 不显示
	public int power;
	public List<int> DefenceHeroListId = new List<int>();
	public List<HeroCore> DefenceHeroListInfo = new List<HeroCore>();
	public List<IOHeroSimpleInfo> EnemyIOHeroSimpleInfoList = new List<IOHeroSimpleInfo>();
	public List<HeroCore> EnemyHeroCoreList = new List<HeroCore>();

	public void ResetHeroGrid(int _position) {
		position = _position;
		// The stored position is broadcast on the ResetGrid channel so grid listeners can rebuild.
		Messenger<SelectHeroResetGridMsg>.Invoke(SelectHeroChannel.Get(SelectHeroMsg.ResetGrid), new SelectHeroResetGridMsg(position));
	}

	public void Init(List<int> _DefenceHeroListId, bool _isHaveBar = true, bool _isShowEnemy = false) {
		isHaveBar = _isHaveBar;
		isShowEnemy = _isShowEnemy;
		DefenceHeroListId.Clear();
		DefenceHeroListInfo.Clear();
		for (int i = 0; i < _DefenceHeroListId.Count; i++) {
			// Each id is resolved through PlayerCore.FindHeroCore, in input order.
			DefenceHeroListInfo.Add(Singleton<PlayerCore>.Instance.FindHeroCore(_DefenceHeroListId[i]));
			DefenceHeroListId.Add(_DefenceHeroListId[i]);
		}
		// The field is reassigned to the sorted result, so index i here need not match
		// DefenceHeroListId[i].
		DefenceHeroListInfo = GameAssistManager.HeroListSortToFormation(DefenceHeroListInfo);
	}

	public void Init(List<HeroCore> _DefenceHeroList, bool _isHaveBar = true, bool _isShowEnemy = false) {
		isHaveBar = _isHaveBar;
		isShowEnemy = _isShowEnemy;
		DefenceHeroListId.Clear();
		DefenceHeroListInfo.Clear();
		for (int i = 0; i < _DefenceHeroList.Count; i++) {
			DefenceHeroListInfo.Add(_DefenceHeroList[i]);
			// Ids are taken from each hero's model, so every entry needs heroModel set.
			DefenceHeroListId.Add(DefenceHeroListInfo[i].heroModel.id);
		}
		DefenceHeroListInfo = GameAssistManager.HeroListSortToFormation(DefenceHeroListInfo);
	}

	public void SetEnemyInfo(List<IOHeroSimpleInfo> heroInfoList, int _power) {
		// Both enemy lists are cleared, so the overload called last decides which form is filled.
		EnemyIOHeroSimpleInfoList.Clear();
		EnemyHeroCoreList.Clear();
		power = _power;
		for (int i = 0; i < heroInfoList.Count; i++) {
			EnemyIOHeroSimpleInfoList.Add(heroInfoList[i]);
		}
	}
	public void SetEnemyInfo(List<HeroCore> heroCoreList, int _power) {
		EnemyIOHeroSimpleInfoList.Clear();
		EnemyHeroCoreList.Clear();
		power = _power;
		for (int i = 0; i < heroCoreList.Count; i++) {
			EnemyHeroCoreList.Add(heroCoreList[i]);
		}
	}
}
