/*
 * Struct wrapping one Vector3 buildPos; Vector3 is a value type, so copies never share it.
 */
using UnityEngine;

public struct SetPositionMsg {
    public Vector3 buildPos;
}
