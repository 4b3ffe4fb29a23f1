/*
 * One row of monster soldiers in the secret panel. ChangeData loads the monster model by id and
 * fills the name, level and stretching description from localized keys built from the row index.
 * It then creates two SoldierGrid children. UpdateStatus refreshes the one grid whose NpcNum
 * matches the message's hero_id, or every grid when no message is given.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.secret;

public class SoldierContent : MonoBehaviour {
	public UILabel Lab_Name;
	public UILabel Lab_Lv;
	public UILabel Lab_Count;
	public StretchLabContent stretchLabContent;
	internal HeroGridType HeroGridType;
	internal int HeroId;
	internal int Index;
	private MonsterModel _monsterModel;
	private List<SoldierGrid> _SoldierGridList = new List<SoldierGrid>();
	public void ChangeData(int heroId, HeroGridType heroGridType, int index) {
		this.HeroId = heroId;
		this.HeroGridType = heroGridType;
		this.Index = index;
		_monsterModel = CTable<int, MonsterModel, MonsterList>.Find(heroId);
		// Keys follow Index: row 0 reads "sy_base28", row 1 reads "sy_base29", and the description
		// key adds "_1".
		Lab_Name.text = Locallanguage.Get("sy_base" + (28 + Index));
		Lab_Lv.text = Locallanguage.Get("sy_rank_05") + _monsterModel.lv;
		stretchLabContent.ChangeData(Locallanguage.Get("sy_base" + (28 + Index) + "_1"), 40, 60, 2);
		CreateSoldiers();
	}
	private void CreateSoldiers() {
		for (int i = 0; i < 2; i++) {
			SoldierGrid heroGrid = Singleton<HudManager>.Instance.Create<SoldierGrid>("SecretPanel/SoldierGrid", transform);
			heroGrid.transform.localPosition = new Vector3(110 * i, 0, 0);
			_SoldierGridList.Add(heroGrid);
			// The grids sit 110 units apart and get npc numbers Index*2+1 and Index*2+2; row 1
			// gets 3 and 4.
			heroGrid.ChangeData(HeroId, global::HeroGridType.Monster, Index * 2 + i + 1);
		}
	}
	public void UpdateStatus(S2CSecretFormation msg = null) {
		for (int i = 0; i < _SoldierGridList.Count; i++) {
			if (msg != null) {
				if (msg.hero_id == _SoldierGridList[i].NpcNum) {
					_SoldierGridList[i].UpdateStatus();
					// Stops at the first matching grid, since one message concerns one npc.
					break;
				}
			} else {
				_SoldierGridList[i].UpdateStatus();
			}
		}
	}
}
