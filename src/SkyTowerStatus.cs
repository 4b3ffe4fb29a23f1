/*
 * Part typed on LogoType with no overrides, so every hook comes from PartBase.
 */
using UnityEngine;
using game.core;
using game.module.question;
using game.module.battle;

public class SkyTowerStatus : PartBase<LogoType>
{
	public SkyTowerStatus ()
	{
		
	}
}
