/*
 * Base ICore implementation whose virtual Init does nothing unless overridden.
 */
using UnityEngine;

public class CoreBase : ICore
{
    public CoreBase() { }

    public virtual void Init()
    {
    }
}
