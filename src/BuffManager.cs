/*
 * Keeps every active buff component in a dictionary keyed by an ever-increasing auto key, and
 * answers queries by player and buff type. AddBuff either refreshes an existing buff with the same
 * buff id on that player, or attaches a new component and registers it. The new component's class
 * name is "Buff" plus the type name, and its icon is announced. Ending and destroying are separate
 * steps. OnEnd is called on the buffs, Clear drops an entry and destroys its component, and
 * ClearAll only queues keys for LateUpdate to clear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuffManager : Singleton<BuffManager>
{
	/// <summary>
	/// Incremented on every AddBuff call, even ones that add nothing, so keys are unique but not
	/// contiguous.
	/// </summary>
	private int AutoKey;

	private Dictionary<int, BuffBase> listBuffs = new Dictionary<int, BuffBase>();

	/// <summary>
	/// Keys queued by ClearAll, then cleared and destroyed in LateUpdate.
	/// </summary>
	private List<int> removeList = new List<int>();

	public BuffManager()
	{
	}

	public void AddBuff(int playId, BuffData buffData)
	{
		this.AutoKey++;
		AvatarBase avatarBase = Singleton<PlayerCore>.Instance.Find(playId);
		if (avatarBase == null)
		{
			return;
		}
		// A buff id already on this player restarts that buff's timer instead of stacking a second
		// copy.
		BuffBase allBuffById = this.GetAllBuffById(playId, buffData.buffInfo.buffId);
		if (allBuffById == null)
		{
			if (buffData.buffInfo.buffType != BuffType.None)
			{
				// Immune players get nothing, and the type None is never attached.
				if (!Singleton<ImmunityManager>.Instance.IsImmunity(avatarBase.id, buffData.buffInfo.buffType))
				{
					string componentName = "Buff" + buffData.buffInfo.buffType.ToString();
					// The component is resolved by class name, so BuffType.Shield becomes a
					// BuffShield component.
					BuffBase buffBase = (BuffBase)avatarBase.gameObject.AddComponent(componentName);
					if (buffBase != null)
					{
						// Registered before Init runs, so anything Init triggers can already find
						// this buff through the queries below.
						this.listBuffs.Add(this.AutoKey, buffBase);
						buffBase.Init(this.AutoKey, avatarBase.id, buffData);
						// Icons that are empty or "0" are not announced.
						if (buffData.buffInfo.buffIcon != string.Empty && buffData.buffInfo.buffIcon != "0")
						{
							AddBuffMsg msg;
							msg = new AddBuffMsg();
							msg.buffid = buffData.buffInfo.buffId;
							msg.playerid = avatarBase.id;
							msg.buffIcon = buffData.buffInfo.buffIcon;
							Messenger<AddBuffMsg>.Invoke(StageChannel.Get(StageMsg.add_buff, avatarBase.id), msg);
						}
					}
					else
					{
						Debug.LogError("Find hero but not add buff error! type is :" + buffData.buffInfo.buffType.ToString());
					}
				}
			}
		}
		else
		{
			allBuffById.ReTime();
		}
	}

	public void RemoveBuff(int playerid)
	{
		// Matches the argument against dictionary keys. It releases the entry's immunity if the
		// entry has one, then drops the entry without destroying its component.
		if (this.listBuffs.Count > 0 && this.listBuffs.ContainsKey(playerid))
		{
			if (this.listBuffs[playerid].buffData.buffInfo.immunityId != 0)
			{
				Singleton<ImmunityManager>.Instance.Remove(this.listBuffs[playerid].PlayerID, this.listBuffs[playerid].buffData.buffInfo.immunityId);
			}
			this.listBuffs.Remove(playerid);
		}
	}

	public bool IsExsitBuff(int _playerid, params BuffType[] buffs)
	{
		// An empty list of types answers false.
		if (buffs.Length <= 0)
		{
			return false;
		}
		foreach (KeyValuePair<int, BuffBase> listBuff in this.listBuffs)
		{
			for (int i = 0; i < buffs.Length; i++)
			{
				if (listBuff.Value.PlayerID == _playerid && listBuff.Value.buffData.buffInfo.buffType == buffs[i])
				{
					return true;
				}
			}
		}
		return false;
	}

	public bool GetControlBuff(int _playerId)
	{
		using (Dictionary<int, BuffBase>.Enumerator enumerator = this.listBuffs.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<int, BuffBase> current = enumerator.Current;
				// Frozen, Stun, Taunt and Change count as control buffs, here and in
				// ClearControllBuff.
				if (current.Value.PlayerID == _playerId && (current.Value.buffData.buffInfo.buffType == BuffType.Frozen || current.Value.buffData.buffInfo.buffType == BuffType.Stun || current.Value.buffData.buffInfo.buffType == BuffType.Taunt || current.Value.buffData.buffInfo.buffType == BuffType.Change))
				{
					return true;
				}
			}
		}
		return false;
	}

	public void ClearControllBuff(int _playerId)
	{
		using (Dictionary<int, BuffBase>.Enumerator enumerator = this.listBuffs.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<int, BuffBase> current = enumerator.Current;
				if (current.Value.PlayerID == _playerId && (current.Value.buffData.buffInfo.buffType == BuffType.Frozen || current.Value.buffData.buffInfo.buffType == BuffType.Stun || current.Value.buffData.buffInfo.buffType == BuffType.Taunt || current.Value.buffData.buffInfo.buffType == BuffType.Change))
				{
					// listBuffs must not change while this loop runs, because a Dictionary
					// enumerator throws on the next MoveNext after any modification.
					current.Value.OnEnd();
				}
			}
		}
	}

	/// <summary>
	/// Returns the first match in dictionary enumeration order, or null.
	/// </summary>
	public BuffBase GetBuff(int _playerId, BuffType buffType)
	{
		foreach (KeyValuePair<int, BuffBase> listBuff in this.listBuffs)
		{
			if (listBuff.Value.PlayerID == _playerId && listBuff.Value.buffData.buffInfo.buffType == buffType)
			{
				return listBuff.Value;
			}
		}
		return null;
	}

	public List<BuffBase> GetAllBuff(int _playerId, BuffType buffType)
	{
		List<BuffBase> list = new List<BuffBase>();
		foreach (KeyValuePair<int, BuffBase> listBuff in this.listBuffs)
		{
			if (listBuff.Value.PlayerID == _playerId && listBuff.Value.buffData.buffInfo.buffType == buffType)
			{
				list.Add(listBuff.Value);
			}
		}
		return list;
	}

	public BuffBase GetAllBuffById(int _playerId, int _buffid)
	{
		// Searches a copy of the values and returns the first buff matching both player and buff
		// id.
		List<BuffBase> list = new List<BuffBase>(this.listBuffs.Values);
		for (int i = 0; i < list.Count; i++)
		{
			if (_playerId == list[i].PlayerID && _buffid == list[i].buffData.buffInfo.buffId)
			{
				return list[i];
			}
		}
		return null;
	}

	public void LateUpdate()
	{
		if (this.removeList.Count > 0)
		{
			// Walks backward so that RemoveAt leaves the remaining indices valid.
			for (int i = this.removeList.Count - 1; i >= 0; i--)
			{
				this.Clear(this.removeList[i]);
				this.removeList.RemoveAt(i);
			}
		}
	}

	public void Remove(int id)
	{
		this.Clear(id);
	}

	public void RemovePlayerBuff(int playerid)
	{
		foreach (KeyValuePair<int, BuffBase> listBuff in this.listBuffs)
		{
			if (listBuff.Value.PlayerID == playerid)
			{
				listBuff.Value.OnEnd();
			}
		}
	}

	private void Clear(int id)
	{
		if (this.listBuffs.ContainsKey(id))
		{
			BuffBase buffBase = this.listBuffs[id];
			this.listBuffs.Remove(id);
			// The entry is removed first, and Unity destroys the component at the end of the
			// frame.
			UnityEngine.Object.Destroy(buffBase);
		}
	}

	public void AllEnd()
	{
		if (this.listBuffs.Count == 0)
		{
			return;
		}
		// Values are copied first so OnEnd may change listBuffs while the loop runs.
		List<BuffBase> list = new List<BuffBase>(this.listBuffs.Values);
		for (int i = list.Count - 1; i >= 0; i--)
		{
			list[i].OnEnd();
		}
	}

	public void RemoveById(int id)
	{
		if (this.listBuffs.Count == 0)
		{
			return;
		}
		List<BuffBase> list = new List<BuffBase>(this.listBuffs.Values);
		for (int i = list.Count - 1; i >= 0; i--)
		{
			if (list[i].PlayerID == id)
			{
				list[i].OnEnd();
			}
		}
	}

	public void ClearAll()
	{
		// Only queues keys; the buffs stay registered and are not ended until LateUpdate destroys
		// them.
		foreach (KeyValuePair<int, BuffBase> listBuff in this.listBuffs)
		{
			this.removeList.Add(listBuff.Key);
		}
	}

	public override void Clear()
	{
		base.Clear();
		this.ClearAll();
	}
}
