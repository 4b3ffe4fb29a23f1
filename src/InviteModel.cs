/*
 * Serializable invite row made of a condition with three int params, followed by a reward string.
 */
using System;

[Serializable]
public struct InviteModel
{
    public int id;
    public int postposition;
    public int condition;
    public int param1;
    public int param2;
    public int param3;
    public string reward;
}
