/*
 * Serializable row with a path string and int music, weather and high_music values.
 */
using UnityEngine;

[System.Serializable]
public struct SceneResModel {
    public int id;
    public string path;
    public int music;
    public int weather;
    public int high_music;
}
