/*
 * Helpers for laying out a skill timeline in the Scene view. Each TEvent's z position is its event
 * time; while gizmos draw, it keeps a matching data component attached, renames itself after its
 * event type and is pinned to x = 0, y = 0.
 */
using UnityEngine;

public class SkillRoot : MonoBehaviour
{
    public GameObject[] EventObjects;
}

public class TEvent : MonoBehaviour
{
    public SkillEvent skillEvent;
    public TSkill tskill;

    public TModelBase data;

    [HideInInspector]
    public int id;

    private string Name = string.Empty;

    void OnDrawGizmos()
    {
        this.name = skillEvent.eventType.ToString() + "-Event";
             if (Name != this.name)
             {
                 if (data != null)
                 {
                     var comp = GetComponents<TModelBase>();
                     foreach (var v in comp)
                     {
                         DestroyImmediate(v);
                     }
                     data = null;
                 }

                 // The component type is chosen by name, e.g. a Detect event gets "TDetectModel";
                 // existing TModelBase components are destroyed first so only one remains.
                 string methodName = "T" + skillEvent.eventType.ToString() + "Model";

                 #region for script
                 this.gameObject.AddComponent(methodName);
                 data = this.GetComponent(methodName) as TModelBase;
                 #endregion
                 if (skillEvent.info != null)
                 {
                     data.Init(skillEvent.info);
                 }
                 Name = this.name;
             }


        // Moving the object along z edits the event's trigger time.
        skillEvent.timeEventPoint = transform.position.z;
        if (tskill == null)
        {
            tskill = transform.parent.GetComponent<TSkill>();
        }

        Gizmos.color = tskill.color[(int)skillEvent.eventType];



        Vector3 startPose = transform.position;
        // Events are spread sideways by their index under TSkill only for drawing: index 3 is
        // drawn at x = 0.6.
        startPose.x = id * 0.2f;

        Gizmos.DrawSphere(startPose, 0.1f);


        Vector3 starttop = startPose;
        starttop.z = 0;
        Gizmos.DrawLine(starttop, startPose);

        ECTransform.SetX(transform, 0);
        ECTransform.SetY(transform, 0);
    }
}
