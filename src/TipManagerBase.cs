using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of battle tips of one kind. A subclass fills poolQueue in Init with deep copies of objTips
/// (plus objTips' own component last) and shows them round-robin: pt is the next slot and wraps at
/// deep. The Dequeue overloads are hooks a subclass overrides for the tips it shows.
/// </summary>
public class TipManagerBase<T> : MonoBehaviour where T : BattleTipsBase
{
	/// <summary>
	/// 提示模板
	/// </summary>
	public GameObject objTips;

	/// <summary>
	/// 池的深度
	/// </summary>
	public int deep = 20;

	/// <summary>
	/// 提示池
	/// </summary>
	public List<T> poolQueue = new List<T>();

	/// <summary>
	/// 下一个使用的位置
	/// </summary>
	public int pt = 0;

	/// <summary>
	/// 初始化：下一个从头开始
	/// </summary>
	public virtual void Init()
	{
		pt = 0;
	}

	/// <summary>
	/// 回收全部提示
	/// </summary>
	public virtual void Enqueue()
	{
		for (int i = 0; i < poolQueue.Count; i++)
		{
			if (poolQueue[i] != null)
			{
				poolQueue[i].gameObject.SetActive(false);
			}
		}
		pt = 0;
	}

	public virtual void Dequeue(Vector3 worldPos, string info, Color color)
	{
	}

	public virtual void Dequeue(Vector3 worldPos, string info, Color colortop, Color colorbottom)
	{
	}

	public virtual void Dequeue(Vector3 worldPos, string info, string iconString, Color _top_color, Color _bottom_color)
	{
	}

	public virtual void Dequeue(HeroCore hero)
	{
	}
}
