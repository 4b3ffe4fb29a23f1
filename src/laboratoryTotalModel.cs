/*
 * A serializable row with an id, a count, and text fields such as time, name and stage.
 */
using System;

[Serializable]
public struct laboratoryTotalModel
{
		public int id;
		public string time;
		public string name;
		public string vent;
		public string monstershow;
		public int num;
		public string stage;

}
