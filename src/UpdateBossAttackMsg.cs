/*
 * A message struct that carries a single float attack value for a boss.
 */
using UnityEngine;

public struct UpdateBossAttackMsg 
{
    public float attack;
}
