/*
 * Shows one floor of the 3D tower: its floor number, its name and a row of enemy models. SetAward
 * swaps the models for the floor's reward object.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.battle;

public class Tower : MonoBehaviour {
	
	public int	towerId;
	public GameObject go_LevelPosition;
	public GameObject go_TitlePosition;
	public TowerTopUI scriptUI;
	public GameObject obj_Reward;
	public UILabel lb_floor;
	public UILabel lb_name;
	//实例化出来的模型列表
	private List<GameObject> list_Heros = new List<GameObject>();

	// Use this for initialization
	void Start () 
	{
	
	}
	
	/// <summary>
    /// 打开领奖
    /// </summary>
    public void SetAward() 
    {
        // The models are hidden, not destroyed, before the reward object is shown.
        CloseHeros();
        obj_Reward.SetActive(true);
    }
    /// <summary>
	/// 关闭英雄
	/// </summary>
    public void CloseHeros() 
    {
        for (int i = 0; i < list_Heros.Count; i++) 
        {
            list_Heros[i].SetActive(false);
        }
    }
	
	/// <summary>
	/// Each call adds models to those already on this floor; nothing is cleared first.
	/// </summary>
	public void Init(List<HeroCore> _monsterList, int _floor, string _name)
	{
        lb_floor.text = _floor.ToString();
        lb_name.text = _name;
        for (int i = 0; i < _monsterList.Count; i++) 
        {
            AddModel(_monsterList[i].heroModel.prefab);
        }
	}

    private void AddModel(int path) 
    {
        // If Create returns null the model is skipped, so the next one takes the same spot.
        AvatarBase _avatar = Singleton<ModelManager>.Instance.Create<AvatarBase>(path, transform.position);
        if (_avatar != null) 
        {
            // Parented to the floor, so the model moves with it when TowerManager repositions
            // towers.
            _avatar.tran.parent = transform;
            _avatar.tran.localScale = new Vector3(1f, 1f, 1f);
            _avatar.tran.localRotation =  Quaternion.identity;
            // x = 4 - 2 × models so far, giving 4, 2, 0, -2 and so on along the row.
            _avatar.transform.localPosition = new Vector3(4 + list_Heros.Count * -2, 0.1f, 8);
            _avatar.DoAction(ACTION_NAME.ON_IDLE);
            list_Heros.Add(_avatar.gameObject);
        }
    }
}
