/*
 * Serializable pairing of an int id and a name string.
 */
using UnityEngine;

[System.Serializable]
public struct SoundResModel {
    public int id;
    public string name;
}
