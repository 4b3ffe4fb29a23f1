/*
 * Routes skill events to one handler per SkillEventType, held in a dictionary filled once in the
 * singleton's constructor. Each DoAction overload looks the handler up by event type and passes on
 * the event's info string along with either the avatar or the hero and level. GetMediator lets
 * callers check for a handler first.
 */
using System.Collections.Generic;
using UnityEngine;


public class SkillMediator : Singleton<SkillMediator>
{
    Dictionary<SkillEventType, SkillTemplateMediator> dicSkills = new Dictionary<SkillEventType, SkillTemplateMediator>();

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so each event type can be registered only once.
    /// </summary>
    public SkillMediator()
    {
        dicSkills.Add(SkillEventType.Search, new SearchMediator());
        dicSkills.Add(SkillEventType.Anim, new AnimatorMediator());
        dicSkills.Add(SkillEventType.Fx, new FxMediator());
        dicSkills.Add(SkillEventType.Action, new ActionMediator());
        dicSkills.Add(SkillEventType.Sound, new SoundMediator());
        dicSkills.Add(SkillEventType.Detect, new DetectionMediator());
        dicSkills.Add(SkillEventType.Shoot, new ShootMediator());
        dicSkills.Add(SkillEventType.SBuff, new BuffMediator());
        dicSkills.Add(SkillEventType.Script, new ScriptMediator());
        dicSkills.Add(SkillEventType.IfDetect, new IfDetectionMediator());
        dicSkills.Add(SkillEventType.DetectBuff, new DetectBuffMediator());
        dicSkills.Add(SkillEventType.BuffSearchDetect, new BuffSearchDetectMediator());
        dicSkills.Add(SkillEventType.ShootBuff, new ShootBuffMeditor());
        dicSkills.Add(SkillEventType.PassiveSkill, new PassiveSkillMeditor());
    }

    public void DoAction(SkillEvent skillevent, AvatarBase avatar)
    {
        if (skillevent.eventType == SkillEventType.PassiveSkill)
        {
            // PassiveSkill events are logged as errors with the avatar's name but are still
            // dispatched below.
            Debug.LogError("skillevent.eventType:" + skillevent.eventType.ToString() + "   avata name:" + avatar.name);
        }
        // The indexer throws KeyNotFoundException for a type with no registered handler;
        // GetMediator returns null instead.
        dicSkills[skillevent.eventType].DoAction(skillevent.info, avatar);
    }
    public void DoAction(SkillEvent skillevent, HeroCore hero, int level)
    {
        dicSkills[skillevent.eventType].DoAction(skillevent.info, hero, level);
    }
    public void DoAction(SkillEventType type, string info, AvatarBase avatar)
    {
        dicSkills[type].DoAction(info, avatar);
    }

    public SkillTemplateMediator GetMediator(SkillEventType type)
    {
        if (dicSkills.ContainsKey(type))
        {
            return dicSkills[type];
        }
        return null;
    }
}
