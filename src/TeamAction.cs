/*
 * Coordinates a team. TeamBase keeps an ordered list of member ids, whose first entry is the
 * leader, along with a PointModel. SetDirection asks Formation.QueueMove for slots and sends each
 * found avatar to its slot marked ON_IDLE, registering the team on it. OnReach counts arrivals
 * and, when the leader arrives, resets the count and forwards the point's type to GameStatus.
 * TeamEnemy shifts and flips the point before setup and ignores arrivals. TeamPlayer also points
 * the camera at the leader and can set up a fight without moving the camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeamBase
{
	public int LeaderID;
	public PointModel pointModel;
	public List<int> teamList = new List<int>();
	public bool isReady;
	private int reachCounter;
	
	#region Public Methods
	//------初始化------
	public virtual void Init (PointModel point ,List<int> teamIDs)
	{
		//设置PointModel
		//设置队伍
		//设置角色队形方向
		
		pointModel = point.clone ();
		// The ids are copied into the team's own list rather than keeping the caller's list.
		teamList.Clear ();
		
		for (int i = 0; i < teamIDs.Count; i ++) {
			teamList.Add (teamIDs [i]);
		}
		// The leader must be chosen before SetDirection, because TeamPlayer.SetDirection looks up
		// LeaderID.
		SetLeader ();
		SetDirection ();
		//重新计算每次的到达人数
		reachCounter = 0;
	}
	
	public virtual void UpdateTeam(PointModel _pointModel)
	{
		// Unlike Init, this stores the given point without cloning it.
		pointModel = _pointModel;
		SetLeader ();
		SetDirection ();
	}
	
	// 点到达
	public virtual void OnReach (int id)
	{
		reachCounter ++;
		// Arrivals by other members only raise the counter; the leader's arrival resets it and
		// triggers the point's action.
		if (id == LeaderID) {
			reachCounter = 0;
			Singleton<GameStatus>.Instance.DoAction(pointModel.type);
		}
	}
	
	public virtual void OnReadyFight(PointModel point)
	{
	}

	private void SetLeader ()
	{
		if (teamList.Count > 0) {
			LeaderID = teamList [0];
		}
	}
	
	public virtual void OnReadyFight()
	{
		DoAction(ACTION_NAME.ON_READY_FIGHT);
	}
	
	public virtual void OnFight()
	{
		DoAction(ACTION_NAME.ON_FIGHT);
	}
	#endregion
	
	public virtual void DoAction(ACTION_NAME wayType)
	{
		for (int i = 0; i < teamList.Count; i ++) {
			Singleton<PlayerCore>.Instance.Find(teamList[i]).DoAction(wayType);
		}
	}
	#region Queue
	protected virtual void AddTeammate (int id)
	{
		if (!teamList.Contains (id)) {
			teamList.Add(id);
		}
	}
	
	public virtual void RemoveTeammate (int id)
	{
		if (teamList.Contains (id)) {
			teamList.Remove(id);
			// Removing the last member leaves LeaderID at its old value.
			if(teamList.Count>0)
			{
				SetLeader();
			}
		}
	}
	
	public virtual void SetDirection ()
	{
		//在设置角色到达了哪个，每次到达哪次标志都推一次了
		
		//这边要放在外面，设置队伍和重新设置队伍做放大，没有点集调取功能，大概要加在数据层
		//根据队伍信息，设置队伍位置
		List<PointModel> pointInfoList = Formation.QueueMove (teamList, pointModel);
		//角色设置位置可能还是要通过id检索元素，然后通过检查点的信息
		for (int i = 0; i < teamList.Count; i ++) {
			
			// pointInfoList needs at least one slot per member, so a hero whose position is
			// outside 1–3 gets no slot and makes this index overrun.
			pointInfoList[i].actionName = ACTION_NAME.ON_IDLE;
			AvatarBase charaBase = Singleton<PlayerCore>.Instance.Find(teamList[i]);
			if(charaBase != null)
			{
				charaBase.team = this;
				charaBase.MoveTo(pointInfoList[i]);
			}
		}
	}
	
	public void SetDirection(Vector3 pos)
	{
		// The pos argument is ignored, and this only reruns SetDirection.
		SetDirection ();
	}
	
	public void OnNextPoint (PointModel point)
	{
		pointModel = point;
		SetDirection ();
	}

	#endregion
}

public class TeamEnemy : TeamBase
{
	
	#region Public Methods
	
	public override void Init (PointModel point, List<int> teamIDs)
	{
		pointModel = point.clone();
		// The enemy point is moved 2.5 along direction, and then both direction vectors are
		// negated so the team faces back toward it.
		pointModel.position = pointModel.position + point.direction * 2.5f;

		pointModel.direction *= -1;
		pointModel.predirection *= -1;
		// base.Init clones the adjusted point again.
		base.Init (pointModel, teamIDs);
	}
	#endregion
	
	public override void OnReach (int id)
	{
	}
	
	public override void OnReadyFight (PointModel point)
	{
		base.OnReadyFight (point);
	}
}

public class TeamPlayer : TeamBase
{
	public override void OnReadyFight (PointModel point)
	{
		base.OnReadyFight (point);
		pointModel = point;
		
		pointModel.type = WayType.OnReadyFight;
		// The player team steps back 3.5 along predirection for the fight setup, and the camera is
		// not retargeted.
		pointModel.position -= pointModel.predirection * 3.5f;
		SetDirectionNoFollowCamera ();
	}

	public override void OnReach (int id)
	{
		base.OnReach (id);
	}
	
	public override void SetDirection ()
	{
		base.SetDirection ();
		// The leader must be found and CameraObject.Instance must exist, since both are used
		// without null checks.
		AvatarBase charaBase = Singleton<PlayerCore>.Instance.Find(LeaderID);
		CameraObject.Instance.OnEvent (charaBase.tran);
	}
	
	public virtual void SetDirectionNoFollowCamera ()
	{
		//根据队伍信息，设置队伍位置
		base.SetDirection ();
	}
	
	//---Queue---
	public override void RemoveTeammate (int id)
	{
		base.RemoveTeammate (id);
	}
}
