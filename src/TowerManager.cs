/*
 * Drives the 3D tower view. Three floor objects, stacked 4.5 apart, are recycled as the camera
 * climbs or descends one floor at a time. Init builds the stack, with floor 0 showing the current
 * enemies and floor 1 the next. Each move tweens the camera for a second, moves the floor that
 * left view to the far end after a delay, and opens TowerMapPanel when the tween ends. isMoving
 * blocks a new move until then.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 单例类
/// </summary>
public class TowerManager : SingletonUnity<TowerManager>
{
	//3D的摄像机
	public Camera camera_3D;
	public Camera camera_2D;
	// 实例化运动模型时记的父物体
	
	public GameObject go_3DScence;
	public GameObject pre_Tower;
	public int maxLevel;
	// 当前级别
	private int curLevel = 0;
    /// <summary>
    /// Set when a move starts and cleared only in MoveFinishHandler.
    /// </summary>
    private bool isMoving = false;
	private float yDistance = 4.5f;
	private float dragDistance = 0;
	
	//第一个为顶部的塔 第二个为现存的塔 第三个为底部的塔
	private List<Tower> list_Towers = new List<Tower>();
	
	/// <summary>
	/// 初始化方法
	/// </summary>
	public void Init() 
	{
		// The 2D camera is taken from GameManager's UI camera.
		camera_2D = SingletonUnity<GameManager>.Instance.uiCamera;
		//创建三个塔
		for(int i = 0; i < 3; i ++)
		{
			GameObject _go = NGUITools.AddChild(go_3DScence, pre_Tower);
			int _level;
			// Towers start at y = -5, -0.5 and 4.
			_go.transform.localPosition = new Vector3(0, -5 + (i) * yDistance, 0);
			_go.transform.localEulerAngles = new Vector3(0, 180, 0);
			Tower _tower = _go.GetComponent<Tower>();
			// The third tower gets no Init, so it has no labels or enemies.
			if(i == 0)
			{
                _level = Singleton<TowerMapCore>.Instance.CurrentTower; 
                _tower.Init(Singleton<TowerMapCore>.Instance.CurTowerEnemyList, _level, Singleton<TowerMapCore>.Instance.current_name);
			}
			else if(i == 1)
			{
                _level = Singleton<TowerMapCore>.Instance.CurrentTower + 1;
                _tower.Init(Singleton<TowerMapCore>.Instance.NextTowerEnemyList, _level, Singleton<TowerMapCore>.Instance.next_name);
			}
            list_Towers.Add(_tower);
		}
	}

    public void OpenAwardBox() 
    {
        // Index 0 is the first tower built; recycling changes its position but not its place in
        // the list.
        list_Towers[0].SetAward();
    }
	
	private void ExitTower()
	{
        Singleton<GameStatus>.Instance.OnExit();
	}
	
	/// <summary>
	/// 进度上升
	/// </summary>
	public void MoveToUpTower()
	{
        // Ignored while a move is running.
        if (isMoving == true)
            return;
        isMoving = true;
		curLevel += 1;
		// Towers are repositioned 0.25 s into the 1 s camera tween.
		Invoke("ChangeTowerUp", 0.25f);
		iTween.MoveTo(camera_3D.gameObject, iTween.Hash("y", camera_3D.transform.localPosition.y + yDistance, 
			"time", 1, "easetype",
			iTween.EaseType.linear, "islocal", true, 
            "oncompletetarget", gameObject, "oncomplete", "MoveFinishHandler"));
	}
	
	/// <summary>
	/// 塔位置调整到头部
	/// </summary>
	private void ChangeTowerUp()
	{
		if(curLevel > 1)
		{
            // E.g. at curLevel 2, tower 0 moves from -5 to tower 2's y (4) plus 4.5, which is 8.5.
            int _index = (curLevel-2) % 3;
            list_Towers[_index].transform.localPosition = new Vector3(0, list_Towers[curLevel % 3].transform.localPosition.y + yDistance, 0);
		}
	}
	
	/// <summary>
	/// 塔进度下降
	/// </summary>
	private void MoveToDownTower()
	{
		// There is no descent below the starting floor.
		if (curLevel <= 0){
			return;
		} 
		if (isMoving == true) return;
        isMoving = true;
		curLevel -= 1;
		Invoke("ChangeTowerDown", 0.5f);
		iTween.MoveTo(camera_3D.gameObject, iTween.Hash("y", camera_3D.transform.localPosition.y - yDistance, 
				"time", 1, "easetype", 
				iTween.EaseType.linear, "islocal", true, 
				"oncompletetarget", gameObject, 
				"oncomplete", "MoveFinishHandler"));
	}

	/// <summary>
	/// 塔位置调整到底部
	/// </summary>
	private void ChangeTowerDown()
	{
		if(curLevel > 0)
		{
            // E.g. going from 3 down to 2, tower 1 moves to tower 2's y (4) minus 4.5, which is
            // -0.5.
            int _index = (curLevel + 2) % 3;
            list_Towers[_index].transform.localPosition = new Vector3(0, list_Towers[curLevel % 3].transform.localPosition.y - yDistance, 0);
		}
	}
    /// <summary>
    /// 移动结束，打开塔地图界面
    /// </summary>
    private void MoveFinishHandler() 
    {
        isMoving = false;
        UIManager.mInstance.Open(HudType.TowerMapPanel);
    }
}
