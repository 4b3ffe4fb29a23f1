/*
 * Records one skill use: time, player ID, skill ID and avatar type.
 */
using System;

public struct UseSkillModel
{
	public Int32 time;
	public Int32 playerid;
	public Int32 skillid;
	
	public AvatarType avatartype;
	
}
