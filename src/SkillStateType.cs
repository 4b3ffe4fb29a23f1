using UnityEngine;

/// <summary>
/// None is 0 and Shield is 6.
/// </summary>
public enum SkillStateType{
	None,
	Change,
	Stun, //眩晕
	Puzzle, //诡计
	Slow,   //减速
	Silent,   //沉默
	Shield  //无双
}
