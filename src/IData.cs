using UnityEngine;

/// <summary>
/// Lets a loader add rows without knowing the row type.
/// Add takes object, so value-type data is boxed and must be cast back.
/// </summary>
public interface IData
{
    void Add(object data);
}
