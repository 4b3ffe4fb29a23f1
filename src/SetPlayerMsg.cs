/*
 * Struct carrying Hp and MaxHp as independent floats; it enforces no relation between them.
 */
using UnityEngine;

public struct SetPlayerMsg {
    public float Hp;
    public float MaxHp;
}
