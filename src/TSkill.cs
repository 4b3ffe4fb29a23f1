/*
 * Scene-view editor for one skill whose children are TEvent objects placed along z by time.
 * OnDrawGizmos renumbers them and draws totaltime forward on z and coolingtime and
 * firstCoolingTime backwards; GetData rebuilds skilldata.eventList from the children.
 */
using UnityEngine;
using System;

public class TSkill : MonoBehaviour 
{
    public SkillDataBase skilldata;
    public GameObject objRange;
    public TEvent[] tevent;

    public Color[]  color;

    void OnDrawGizmos()
    {
        tevent = GetComponentsInChildren<TEvent>();

        // The range object is scaled uniformly to skilldata.range, so range 3 gives scale (3, 3,
        // 3).
        objRange.transform.localScale = skilldata.range * Vector3.one;
        for (int i = 0; i < tevent.Length; i++)
        {
            tevent[i].id = i;
            
        }
		
		
        Vector3 starttop = transform.position;
		starttop.z = skilldata.totaltime;
		starttop.x = -0.2f;

        Gizmos.DrawWireCube(starttop, Vector3.one * 0.3f);

        Vector3 startbottom = starttop;
        startbottom.z = 0;

        Gizmos.DrawLine(startbottom, starttop);


        Gizmos.color = Color.magenta;
		
        starttop.z = -skilldata.coolingtime;
        Gizmos.DrawLine(startbottom, starttop);
        Gizmos.DrawWireCube(starttop, Vector3.one * 0.3f);

        Gizmos.color = Color.green;
        startbottom.x = -0.5f;
        starttop.z = -skilldata.firstCoolingTime;
        starttop.x = -0.5f;
        Gizmos.DrawLine(startbottom, starttop);
        Gizmos.DrawWireCube(starttop, Vector3.one * 0.3f);

    }

    public SkillDataBase GetData ()
    {
        skilldata.eventList.Clear();
        for (int i = 0; i < tevent.Length; i++)
        {
            tevent[i].id = i;
             // Each event's info text is refreshed from its data component before being collected.
             tevent[i].skillEvent.info      = tevent[i].data.GetInfo();
            skilldata.eventList.Add(tevent[i].skillEvent);
        }

        // Events end up in ascending timeEventPoint order, the order SkillInfo fires them in.
        skilldata.eventList.Sort(( small,  big) => { return small.timeEventPoint.CompareTo(big.timeEventPoint); });
        return skilldata;

    }
}
