/*
 * Runs a movement action. It parses the message into an ACTModel, then starts an iTween move of
 * the avatar's GameObject along the parsed path with its duration, loop and ease settings.
 */
using UnityEngine;

public class ActionMediator : SkillTemplateMediator
{
	private ACTModel actModel;

	private AvatarBase avatar;

	public ActionMediator()
	{
	}

	public override bool DoAction(string msg, AvatarBase _avatar)
	{
		this.actModel = new ACTModel(msg);
		this.avatar = _avatar;
		iTween.MoveTo(this.avatar.gameObject, iTween.Hash(new object[]
		{
			"path",
			this.actModel.pathPoint,
			"time",
			this.actModel.time,
			"looptype",
			this.actModel.looptype,
			"easetype",
			this.actModel.easetype
		}));
		// Always reports success, because a malformed message throws while it is being parsed.
		return true;
	}
}
