/*
 * Static helpers that compute standing positions for teams. QueueFight walks ranks 1 to 3: GetPos
 * counts the heroes whose heroModel.position equals the rank. SetPos then places that many clones
 * of the point along a line perpendicular to predirection, stepping further back for each rank.
 * All ranks append to one list in rank order. QueueMove resolves team ids to heroes, takes the
 * facing sign from the first hero's avatar type and delegates to QueueFight. The Queue overloads
 * lay out zig-zag columns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Formation
{

	public static List<Vector3> Queue (Transform root, Vector3 header)
	{
		//通过character列表生成队列, 当前朝向为character前方，生成座位信息

		//header起点，设计角度会偏移-90度，且没有国队列排序
		List<Vector3> posList = new List<Vector3> ();
		float offsetX = 3;
		// One position is produced per child of root, and the child itself is not read. With
		// header x0, the x values alternate x0, x0-3, x0, and so on, while z drops 1.5 each step.
		foreach (Transform tran in root) {
			Vector3 vec = header;
			posList.Add (vec);
			header.z -= 1.5f;
			offsetX = -1* offsetX;
			header.x += offsetX;
		}
		
		return posList;
	}
	
	private static List<int> GetPos (int pos, List<HeroCore> heroList, float direction)
	{
		List<int> list = new List<int> ();
		//pos:队列从1开始。对应的QueuePos，数量级对应多少个位置
		for (int i = 0; i < heroList.Count; i ++) {
			HeroCore charaBase = heroList [i];
			// The list repeats pos once per matching hero, so only its Count matters to SetPos.
			if (charaBase.heroModel.position == pos) {
				list.Add(pos);
			}
		}
		return list;
	}

	//只能设置同排的3人
	//pos 是排的位置
	private static void SetPos (PointModel pointModel, List<PointModel> pointlist, int pos, List<int> wayList ,float _direction)
	{
		//_direction 1,-1不同的方形。玩家-1，电脑1
		if (wayList.Count == 0) {
			return;
		}
		//根据行数获得列数
		float offsetLine = 1f;
		// offsetLine sets the sideways spacing within a rank: 1 by default, 1.5 in boss stages and
		// 2 in Secret.
		if(Singleton<GameStatus>.Instance.Status == PartType.BossBattle || Singleton<GameStatus>.Instance.Status == PartType.BossGuide)
		{
			offsetLine = 1.5f;
		}
		else if(Singleton<GameStatus>.Instance.Status == PartType.Secret)
		{
			offsetLine = 2f;
		}

		//跟PointModel,Direction配
		float offset = 1.7f; //两个角色间的间距,准备在PointModel加入
		int count = wayList.Count;  //1，2，3

		//方向，判断玩家与电脑的方向
		int direction = 1;
		if (_direction < 0) {
			direction = -1;
		}
		
		//根据角度获得倒退后的位置
		Vector3 position = pointModel.position - pointModel.predirection.normalized * _direction;
		// Ranks step back along predirection. For example, with a unit predirection, a _direction
		// of 1 and rank 1, the spot is 1 + 1.7 = 2.7 units behind the point.
		position -= pos * pointModel.predirection * offset * direction;
		
		// Crossing predirection with up gives a horizontal vector perpendicular to the facing,
		// used as the rank's sideways axis.
		Vector3 forwardVector3 =  Vector3.Cross (pointModel.predirection,Vector3.up);
		Vector3 left = forwardVector3.normalized;
		
		List<float> list3 = new List<float>{0,-1,1,-2,2,3,-3};
		List<float> list2 = new List<float>{1,-1,2,-2,3,-3};
		
		List<float> list = null;
		// Odd counts use list3 and start centred at 0; for example, 3 heroes sit at 0, -1 and +1
		// times offsetLine. Even counts use list2, so 2 heroes sit at +1 and -1. More than 7
		// heroes in an odd rank, or 6 in an even rank, runs past the list and throws.
		if (wayList.Count % 2 == 0) {
			list = list2;
		} else {
			list = list3;
		}
		
		PointModel _pointModel;
		for (int i = 0; i < wayList.Count; i ++) {
			

			_pointModel = pointModel.clone();

			//由middle 与 「 方向和与 middle 点的垂线」的焦点作为起点
			_pointModel.position = position + list[i] * offsetLine * left;
			pointlist.Add(_pointModel);
		}
	}

	/// <summary>
	/// 返回组队的位置（带方向）
	/// </summary>
	/// <returns>The fight.</returns>
	/// <param name="heroList">Hero list.</param>
	/// <param name="pointModel">Point model.</param>
	/// <param name="direction">如果要更改成不同方向的行动，请添加该值</param>
	public  static List<PointModel> QueueFight (List<HeroCore> heroList, PointModel pointModel, float direction)
	{

		List<PointModel> positionList = new List<PointModel> ();
		for (int i = 1; i <= 3; i++) {   //1，2，3 队列位置
			//获得某个位置的战斗列队
			List<int> wayList = GetPos (i, heroList, direction);
			//获得战斗时某位置的人物具体位置
			SetPos (pointModel, positionList, i, wayList, direction);
		}
		return positionList;
	}

	/// <summary>
	/// Performs the same computation as QueueFight.
	/// </summary>
	public  static List<PointModel> QueueFightLine (List<HeroCore> heroList, PointModel pointModel, float direction)
	{
		
		List<PointModel> positionList = new List<PointModel> ();
		for (int i = 1; i <= 3; i++) {   //1，2，3 队列位置
			//获得某个位置的战斗列队
			List<int> wayList = GetPos (i, heroList, direction);
			//获得战斗时某位置的人物具体位置
			SetPos (pointModel, positionList, i, wayList, direction);
		}

		return positionList;
	}
	
	public  static List<PointModel> QueueMove (List<int> teamList, PointModel pointModel)
	{
		List<HeroCore> heroList = new List<HeroCore> ();

		for(int i = 0; i < teamList.Count ; i ++)
		{
			HeroCore hero = Singleton<PlayerCore>.Instance.FindHero(teamList[i]);
			heroList.Add(hero);
		}
		
		int direction = 1;
		// The first hero decides the facing: players get 1 and all others get -1. An empty team
		// throws here.
		if (heroList [0].avatarType != AvatarType.PLAYER) {
			direction = -1;
		}
		return QueueFight (heroList, pointModel, direction);
	}
	
	public static List<PointModel> Queue (int count, PointModel pointModel)
	{
		List<PointModel> posList = new List<PointModel> ();

		Vector3 offset =  Vector3.Cross (pointModel.predirection,Vector3.up).normalized;
		Vector3 forward = pointModel.direction; //x,z，最終根據這個移動

		PointModel charaPointModel = pointModel.clone ();
		for (int i = 0; i < count; i ++) {
			PointModel _charaPointModel = charaPointModel.clone();
			// The offset flips sign each iteration and is scaled to 1.3. The first character is
			// shifted -1.3 along the perpendicular, the next +1.3 while one step back along
			// direction, and so on.
			offset =  (-1 * offset).normalized * 1.3f;
			_charaPointModel.position += offset;
			posList.Add (_charaPointModel);
			//根據朝向移動
			charaPointModel.position = charaPointModel.position - 1f * forward;
		}


		return posList;
	}
	
	static List<Vector3> Queue (int count, Vector3 header, Vector3 direction)
	{
		List<Vector3> posList = new List<Vector3> ();
		
		Vector3 offset =  Vector3.Cross (direction,Vector3.up).normalized;
		Vector3 forward = direction.normalized; //x,z，最終根據這個移動
		
		for (int i = 0; i < count; i ++) {
			Vector3 vec = header;
			posList.Add (vec);
			
			// The alternating ±2 offset accumulates into header. For example, h0 is followed by h0
			// - 1.5·forward - 2·perp, and then by h0 - 3·forward, so the column zig-zags.
			offset =  (-1 * offset).normalized * 2f;
			//根據角度獲得倒退後的位置
			header = header - 1.5f * forward + offset;
		}
		return posList;
	}
}
