/*
 * One row of the battle statistics table, with a hero side and an enemy side. InitUI hides the row
 * and both sides and creates empty statistics models. InitHero and InitMonster each reveal their
 * side, and the row, only when given a unit. Each creates a HeroBox for the unit, loads its
 * statistics from StatisticsManager by id, and animates attack and realattack bars scaled against
 * StatisticsManager's maximum attack. InitUI must therefore run before the other two.
 */
using UnityEngine;

/// <summary>
/// 战斗数据
/// </summary>
public class BattleMemberData : MonoBehaviour
{
	public Transform Obj_Hero;
	public UILabel Lab_HeroRealAttack;
	public UILabel Lab_HeroAttack;
	public UISprite Spr_HeroRealAttack;
	public UISprite Spr_HeroAttack;
	
	public Transform Obj_Enemy;
	public UILabel Lab_EnemyRealAttack;
	public UILabel Lab_EnemyAttack;
	public UISprite Spr_EnemyRealAttack;
	public UISprite Spr_EnemyAttack;
	
	private HeroBox _HeroBox;
	private HeroBox _MonsterBox;

	private StatisticsModel _heroStatisticsModel;
	private StatisticsModel _monsterStatisticsModel;

	public void InitUI()
	{
		Obj_Hero.gameObject.SetActive(false);
		Obj_Enemy.gameObject.SetActive(false);
		// The row stays hidden unless InitHero or InitMonster later fills a side.
		gameObject.SetActive(false);

		// These empty models keep the getters non-null for empty sides. BattleDataPanel reads the
		// hero model of every row.
		_heroStatisticsModel = new StatisticsModel();
		_monsterStatisticsModel = new StatisticsModel();
	}

	public void InitHero(HeroCore hero)
	{
		if(hero == null)
		{
			return;
		}
		
		Obj_Hero.gameObject.SetActive(true);
		gameObject.SetActive(true);
		
		_HeroBox = Singleton<HudManager>.Instance.CreateHeroBox(Obj_Hero, new Vector3(-45,20,0), true);
		_HeroBox.ChangeData(hero, HeroGridType.Hero);

		_heroStatisticsModel = Singleton<StatisticsManager>.Instance.GetStatisticsModel(hero.id);

		float maxAttack = Singleton<StatisticsManager>.Instance.GetMaxAttack();
		// A maximum of 0 is replaced by float.MaxValue, so the ratios come out as 0 and the bars
		// stay empty.
		maxAttack = maxAttack == 0 ? float.MaxValue : maxAttack;

		Lab_HeroAttack.text = Mathf.CeilToInt(_heroStatisticsModel.attack) +"";
		// Each bar starts at zero width, and iTween grows it in local scale over one second. For
		// example, attack 50 against a maximum of 200 ends at width 0.25. Mathf.Min caps the width
		// at 1.
		Spr_HeroAttack.transform.localScale = new Vector3(0,1,1);
		iTween.ScaleTo(Spr_HeroAttack.gameObject,iTween.Hash("scale",new Vector3(Mathf.Min(_heroStatisticsModel.attack/maxAttack,1),1,1),"time",1f,"islocal",true));

		Lab_HeroRealAttack.text = Mathf.CeilToInt(_heroStatisticsModel.realattack) +"";
		Spr_HeroRealAttack.transform.localScale = new Vector3(0,1,1);
		iTween.ScaleTo(Spr_HeroRealAttack.gameObject,iTween.Hash("scale",new Vector3(Mathf.Min(_heroStatisticsModel.realattack/maxAttack,1),1,1),"time",1f,"islocal",true));
	}

	public void InitMonster(HeroCore monster)
	{
		// Units whose model has building equal to 1 are skipped like null, so the enemy side stays
		// hidden.
		if(monster == null || monster.heroModel.building == 1)
		{
			return;
		}
		
		Obj_Enemy.gameObject.SetActive(true);
		gameObject.SetActive(true);
		
		_MonsterBox = Singleton<HudManager>.Instance.CreateHeroBox(Obj_Enemy, new Vector3(45,20,0), true);
		_MonsterBox.ChangeData(monster, HeroGridType.Auto);
		
		// The monster's statistics are looked up by its own id, the same way as the hero side.
		_monsterStatisticsModel = Singleton<StatisticsManager>.Instance.GetStatisticsModel(monster.id);
		
		float maxAttack = Singleton<StatisticsManager>.Instance.GetMaxAttack();
		maxAttack = maxAttack == 0 ? float.MaxValue : maxAttack;

		Lab_EnemyAttack.text = Mathf.CeilToInt(_monsterStatisticsModel.attack) +"";
		Spr_EnemyAttack.transform.localScale = new Vector3(0,1,1);
		iTween.ScaleTo(Spr_EnemyAttack.gameObject,iTween.Hash("scale",new Vector3(Mathf.Min(_monsterStatisticsModel.attack/maxAttack,1),1,1),"time",1f,"islocal",true));

		Lab_EnemyRealAttack.text = Mathf.CeilToInt(_monsterStatisticsModel.realattack) +"";
		Spr_EnemyRealAttack.transform.localScale = new Vector3(0,1,1);
		iTween.ScaleTo(Spr_EnemyRealAttack.gameObject,iTween.Hash("scale",new Vector3(Mathf.Min(_monsterStatisticsModel.realattack/maxAttack,1),1,1),"time",1f,"islocal",true));
	}

	public StatisticsModel GetHeroStatisticsModel
	{
		get{return _heroStatisticsModel;}
	}
	
	public StatisticsModel GetMonsterStatisticsModel
	{
		get{return _monsterStatisticsModel;}
	}
}
