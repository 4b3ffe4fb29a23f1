/*
 * Struct wrapping a single int count, which is zero when left unset.
 */
using UnityEngine;

public struct SetTreasureMsg  {
    public int count;
}
