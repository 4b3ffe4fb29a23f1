/*
 * Pairs a hero GameObject with its skill; both stay publicly settable.
 */
using UnityEngine;


public class HeroAndSkill { //对应：对战界面中一个可点击释放的英雄 和 此英雄的技能

	public HeroAndSkill(GameObject pHero, HeroSkillBase pSkill)
    {
		hero = pHero;
		skill = pSkill;
    }
	
	
	public GameObject hero
	{
		get;set;
	}

	public HeroSkillBase skill
	{
		get;set;
	}
}
