/*
 * Plain struct, not marked Serializable, that pairs a Unity position with float energy and blood
 * values.
 */
using UnityEngine;

public struct EndShowModel
{
    public Vector3 pos;
    public float energy;
    public float blood;
}
