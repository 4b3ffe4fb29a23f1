/*
 * Base class for NGUI panels configured by a HudResModel. Unity's OnEnable, Start, Update and
 * OnDisable messages are forwarded to virtual OnBase* hooks that subclasses override. OnBaseEnable
 * runs SetData, which reads the model stored by SetPanel, so SetPanel is expected to be called
 * before the object is enabled. SetData applies the model's depth, position and render queue to
 * the UIPanel, then ResetDepth moves child panel depths above it. OnClose removes the object or
 * hides it, depending on closeType.
 */
using UnityEngine;

public class BasePanelScript : GameBase
{
	protected UIPanel panel;
	protected HudResModel _HudResModel;
	public PanelCloseType closeType = PanelCloseType.Hidden;

	public void SetPanel(HudResModel hudResModel)
	{
		_HudResModel = hudResModel;
	}

	// 设置显示
	public void SetShow(bool _open)
	{
		NGUITools.SetActive(gameObject, _open);
	}
	
	public bool GetShow()
	{
		return gameObject.activeInHierarchy;
	}

	//--------------------------------------
	public void OnEnable() 
	{
		OnBaseEnable();
	}
	void Start ()
	{
		OnBaseStart();
	}
	void Update () 
	{
		OnBaseUpdate();
	}
	public void OnDisable() 
	{
		OnBaseDisable();
	}

	//---------------------------------------
	public virtual void OnBaseEnable()
	{
		SetData();
	}
	
	public virtual void OnBaseStart()
	{

	}
	
	public virtual void OnBaseUpdate()
	{
	
	}
	
	public virtual void InitPanel()
	{
	
	}
	
	public virtual void OnBaseDisable()
	{

	}

	public virtual void OnClose()
	{
		if (closeType == PanelCloseType.Destroy)
		{
			Remove();
		}
		else if (closeType == PanelCloseType.Hidden)
		{
			gameObject.SetActive(false);
		}

	}

	//-----------------------常用接口------------
	//设置深度
	public virtual void SetData()
	{
		// A model id of 0 skips all setup, leaving depth, position and render queue as they are.
		if(_HudResModel.id == 0) return;
		// The setup runs only while panel is still null. Once a UIPanel has been cached, later
		// enables skip it. If no UIPanel is found, the next enable tries again.
		if(panel == null)
		{
			panel = gameObject.GetComponent<UIPanel>();
			if(panel != null)
			{
				panel.depth = _HudResModel.depth;
				if(tran == null)
				{
					tran = transform;
				}
				tran.localPosition = new Vector3(_HudResModel.offsetX, _HudResModel.offsetY, _HudResModel.offsetZ);
				// A nonzero rend_Q fixes the first render queue to that value. Zero hands queue
				// assignment back to NGUI.
				if(_HudResModel.rend_Q != 0)
				{
					panel.renderQueue = UIPanel.RenderQueue.StartAt;
					panel.startingRenderQueue = _HudResModel.rend_Q;
				}
				else
				{
					panel.renderQueue = UIPanel.RenderQueue.Automatic;
				}
			}
			// This runs even when the object has no UIPanel, so child panels are still re-ordered.
			ResetDepth();
		}
	}

	public void SetRenderQueue(int value)
	{
		if (panel == null)
		{
			return;
		}
		panel.renderQueue = UIPanel.RenderQueue.StartAt;
		panel.startingRenderQueue = value;
	}
	public HudResModel HudResModel
	{
		get{return _HudResModel;}
	}

	//重设深度
	public virtual void ResetDepth(int depth = -1)
	{
		// The default of -1 means the depth is taken from the model. A model id of 0 then aborts
		// without changing anything.
		if(depth == -1)
		{
			if(_HudResModel.id == 0) return;
			depth = _HudResModel.depth;
		}

		if(panel != null) 
		{
			panel.depth = depth;
		}
		//获取最小值
		UIPanel[] childPanel = gameObject.GetComponentsInChildren<UIPanel>(true);
		int minDepth = int.MaxValue;
		for(int i=0;i<childPanel.Length;i++)
		{
			if(childPanel[i].depth < minDepth)
			{
				minDepth = childPanel[i].depth;
			}
		}

		for(int i=0;i<childPanel.Length;i++)
		{
			var tpanel = childPanel[i];

			if(panel == tpanel) continue;
			// The shift keeps the children's relative order and places the lowest one just above
			// depth. GetComponentsInChildren includes this object's own panel, so the minimum is
			// never above depth. For example, with depth 10 and children at 2 and 4, the minimum
			// is 2, so the children become 11 and 13.
			tpanel.depth = tpanel.depth - minDepth + depth + 1;
		}
	}
}
