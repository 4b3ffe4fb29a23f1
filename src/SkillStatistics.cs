/*
 * Singleton with no state or behaviour beyond its empty constructor.
 */
using UnityEngine;

public class SkillStatistics : Singleton<SkillStatistics>
{
    public SkillStatistics () { }
}
