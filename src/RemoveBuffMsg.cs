/*
 * Plain struct pairing a buffid with a playerid, both ints, copied whenever passed.
 */
using UnityEngine;

public struct RemoveBuffMsg{

    public int buffid;
    public int playerid;
}
