/*
 * Base for touch-driven buttons: it caches its transform, then forwards Awake, OnEnable and Start
 * to overridable hooks, while controllers call OnClick, OnHover and OnOver.
 */
using UnityEngine;

public class CButtonBase : MonoBehaviour 
{
	public Transform tran;

	void Awake()
	{
		tran = transform;
		InitAwake();
	}
	void OnEnable()
	{
		InitEnable();
	}
	void Start()
	{
		Init();
	}

	public virtual void InitAwake(){}
	public virtual void InitEnable(){}

	public virtual void Init(){}
	public virtual void OnClick(){}

	public virtual void OnHover(){}
	public virtual void OnOver(){}
}
