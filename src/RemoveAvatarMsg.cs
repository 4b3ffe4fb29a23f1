/*
 * Struct not marked serializable, carrying a single int id and passed by value.
 */
using UnityEngine;

public struct RemoveAvatarMsg {
   public int id;
}
