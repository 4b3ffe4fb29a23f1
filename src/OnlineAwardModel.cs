/*
 * Serializable record of an int id and time with a reward string, copied by value.
 */
using UnityEngine;

[System.Serializable]
public struct OnlineAwardModel {
	public int id;
	public int time;
    public string reward;


	
}
