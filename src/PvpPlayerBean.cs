/*
 * Holds one PvP player's id, name, level, hero info, spawned hero object, start position values
 * and speed-up rate.
 */
using System.Collections.Generic;
using UnityEngine;

public class PvpPlayerBean
{
    public int id { get; set; }
    public string name { get; set; }
    public int level { get; set; }
    public HeroCore hero_info { get; set; }

    public GameObject heroGo { get; set; }

    public List<float> initPosition;

    public float SpeedUpRate { get; set; }
}
