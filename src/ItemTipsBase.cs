/*
 * A default tip: ChangeData does nothing, both sizes report zero, and InstanceID exposes Unity's
 * per-object instance id.
 */
using UnityEngine;

public class ItemTipsBase : GameBase,IItemTips
{
    public virtual void ChangeData(object info) 
    {
        
    }
    public int InstanceID
    {
        get { return GetInstanceID(); }
    }

    public virtual float Height
    {
        get { return 0f; }
    }

    public virtual float Width
    {
        get { return 0f; } 
    }
}
