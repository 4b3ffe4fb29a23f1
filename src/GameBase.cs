/*
 * Base component that forwards Unity's Awake, OnEnable, Start, Update and OnDisable to overridable
 * OnBase hooks, and OnDestroy to ClearUp. It also caches the transform and offers position, layer
 * and removal helpers.
 */
using UnityEngine;

/// <summary>
/// 基本组件
/// </summary>
public class GameBase : MonoBehaviour
{
	public Transform tran;
	public int id;
	public string mlayer;

	void Awake()
	{
		// Cached before OnBaseAwake runs, so overrides can already use tran.
		tran = this.transform;
		OnBaseAwake();
	}

	//启用本身时做的是的事情
	private void OnEnable()
	{
		OnBaseEnable();
	}

	//第一次做的事情
	void Start()
	{
		OnBaseStart();
	}

	//更新事件
	void Update()
	{
		OnBaseUpdate();
	}

	//停用本身时做的事情
	private void OnDisable()
	{
		OnBaseDisable();
	}

	public virtual void OnBaseAwake()
	{

	}

	public virtual void OnBaseEnable()
	{

	}

	public virtual void OnBaseStart()
	{

	}

	public virtual void OnBaseUpdate()
	{

	}

	public virtual void OnBaseDisable()
	{

	}

	/// <summary>
	/// 设置物体位置
	/// </summary>
	public virtual void SetPosition(Vector3 pos)
	{
		tran.position = pos;
	}

	protected virtual void OnDestroy()
	{
		ClearUp();
	}

	/// <summary>
	/// 清空
	/// </summary>
	public virtual void ClearUp()
	{
	}

	/// <summary>
	/// 移除
	/// </summary>
	public virtual void Remove()
	{
		// Unity's overloaded comparison makes this false for a destroyed component, so a second
		// Remove skips Destroy.
		if (this != null)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// 设置层
	/// </summary>
	/// <param name="_layer"></param>
	public virtual void SetLayer(string _layer)
	{
		mlayer=_layer;
		// Stores the layer name, then lets ChangeLayer apply it.
		ChangeLayer.Set(gameObject,_layer);
	}
}
