/*
 * Struct with a single field that carries one float energy value.
 */
using UnityEngine;

public struct EnergyMsg
{
    public float energy;
}
