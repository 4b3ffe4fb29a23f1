using UnityEngine;

/// <summary>
/// Lets a loader add rows without knowing the row type.
/// </summary>
public interface IData
{
    void Add(object data);
}
