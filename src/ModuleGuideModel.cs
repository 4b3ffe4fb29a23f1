/*
 * Serializable value type with one int id, a flat set of int settings, two strings and one float;
 * copying it copies every field, so changing a copy leaves the source unchanged.
 */
using UnityEngine;

[System.Serializable]
public struct ModuleGuideModel {
	public int id;
	public string name;
	public int start_talk;
	public int end_talk;
	public int changeUi;
	public int btnType;
	public int event_type;
    public int event_start;
    public int event_over;
	public int index;
	public int is3Dbtn;
	public int nextid;
	public int nextstep;
	public int isNode;
	public int isLastNode;
	public int dx;
	public int dy;
	public int direction;
	public string tips;
	public int tipDx;
	public int tipDy;
	public float delayTime;
	public int msgCode;
}
