/*
 * A serializable stage row with id, level, difficulty, sweep, scene and battle count. It also
 * holds the awards, hero exp, and energy on a win and on a loss.
 */
using System;

[Serializable]
public struct laboratoryStageModel
{
		public int id;
		public int lv;
		public string difficulty;
		public int sweep;
		public int scene;
		public int battles;
		public string award;
		public string serveraward;
		public int award2;
		public int award_money;
		public int heroexp;
		public int winenergy;
		public int loseenergy;
}
