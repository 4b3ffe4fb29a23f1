using System.Collections;
using UnityEngine;

/// <summary>
/// Animator parameter and state names of the battle units, and the calls that play them. Each name
/// is both a parameter of the unit's Animator and the name of its state on the "Base Layer", which
/// the skills test with IsName("Base Layer." + name).
/// </summary>
public class ActionUtil
{
	public const string ACTION_MOVE = "move";		//float 0 = 站立, 1 = 跑动
	public const string ACTION_ATTACK = "attack";	//普通攻击
	public const string ACTION_HIT = "hit";			//受击
	public const string ACTION_DIE = "die";			//死亡
	public const string ACTION_WIN = "win";			//胜利
	public const string ACTION_SKILL = "skill";		//技能动作前缀: skill1, skill2 ...

	/// <summary>
	/// The action of a skill's action_index: 0 is the normal attack, n the n-th skill action.
	/// </summary>
	public static string getActionById(int actionIndex)
	{
		if (actionIndex <= 0)
		{
			return ACTION_ATTACK;
		}
		return ACTION_SKILL + actionIndex;
	}

	/// <summary>
	/// Starts the skill's action; the skill sets the same bool back to false when its action ends.
	/// </summary>
	public static void PlayAction(Animator animator, OrcSkillModel skillModel)
	{
		if (animator == null)
		{
			return;
		}
		animator.SetFloat(ACTION_MOVE, 0);
		animator.SetBool(getActionById(skillModel.action_index), true);
	}

	/// <summary>
	/// 激战的效果: attacker and target are both pushed for five frames toward a point one unit past
	/// the target, along the attack direction. Runs on the target's status component.
	/// </summary>
	public static void attackMove(GameObject attacker, GameObject attackee)
	{
		if (attacker == null || attackee == null)
		{
			return;
		}
		VoStatusControll attackeeStatus = attackee.GetComponent<VoStatusControll>();
		if (attackeeStatus == null || attackeeStatus.voState is LiveStateDie)
		{
			return;
		}
		attackeeStatus.StartCoroutine(attackAndMove(attacker, attackee));
	}

	private static IEnumerator attackAndMove(GameObject attacker, GameObject attackee)
	{
		Vector3 towardVec = attackee.transform.position - attacker.transform.position;
		Vector3 moveTarget = towardVec.normalized + attackee.transform.position;
		int frameCount = 0;
		while (frameCount <= 4)
		{
			if (attacker == null || attackee == null)
			{
				yield break;
			}
			attacker.transform.position = Vector3.MoveTowards(attacker.transform.position, moveTarget, Time.deltaTime * 5f);
			attackee.transform.position = Vector3.MoveTowards(attackee.transform.position, moveTarget, Time.deltaTime * 5f);
			frameCount++;
			yield return null;
		}
	}
}
