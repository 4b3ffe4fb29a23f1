/*
 * Plain settings holder with a public parameterless constructor and read-write properties, which
 * is the shape XmlSerializer needs when GameConfigOperation.Load fills it.
 */
using UnityEngine;

public class GameConfig  {
    public GameConfig() { }
    public int GGEnvironment
    {
        get;
        set;
    }
    public string SandboxKey
    {
        get;
        set;
    }
    public string ProductionKey
    {
        get;
        set;
    }
}
