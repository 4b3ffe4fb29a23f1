/*
 * A serializable row with an id plus monsters and tips stored as strings.
 */
using System;

[Serializable]
public struct WheelStageModel
{
		public int id;
		public string monsters;
		public string tips;
}
