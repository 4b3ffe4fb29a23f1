/*
 * Parses an animator state from the message and asks the AnimatorManager singleton to play it on
 * the avatar's animator.
 */
using UnityEngine;

public class AnimatorMediator : SkillTemplateMediator
{
	public AnimatorMediator()
	{
	}

	public override bool DoAction(string msg, AvatarBase avatar)
	{
		AnimationModel animationModel = new AnimationModel(msg);
		SingletonUnity<AnimatorManager>.Instance.DoAct(avatar.animator, animationModel.anim);
		return true;
	}
}
