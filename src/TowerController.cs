/*
 * Shows one tower floor with its number, its name and a row of enemy models, and can hide those
 * models to reveal a reward object. Init appends models on every call, and each model's x position
 * depends on how many are already listed.
 */
using UnityEngine;
using System.Collections.Generic;
public class TowerController : MonoBehaviour {
	public int towerId;
	public GameObject obj_Reward;
	public UILabel lb_floor;
	public UILabel lb_name;
	private List<GameObject> list_Heros = new List<GameObject>();
	// Use this for initialization
	void Start () {}
	
	/// <summary>
	/// Deactivates the models rather than destroying them, then shows the reward object.
	/// </summary>
	public void SetAward(){
		CloseHeros ();
		obj_Reward.SetActive (true);
	}
	public void CloseHeros(){
		for (int i = 0; i < list_Heros.Count; i++) {
			list_Heros[i].SetActive(false);
		}
	}

	public void Init(List<HeroCore> _monsterList, int _floor, string _name){
		lb_floor.text = _floor.ToString();
		lb_name.text = _name;
		for(int i = 0; i < _monsterList.Count; i++){
			AddModel(_monsterList[i].heroModel.prefab);
		}
	}
	private void AddModel(int path){
		AvatarBase _ModelBase = Singleton<ModelManager>.Instance.Create<AvatarBase>(path, transform.position);
		if(_ModelBase != null){
			_ModelBase.tran.parent = this.transform;
			_ModelBase.tran.localScale = new Vector3(1f, 1f, 1f);
			_ModelBase.tran.localRotation = Quaternion.identity;
			// x starts at 4 and drops by 2 for each model already added, giving 4, 2, 0, -2 and so
			// on.
			_ModelBase.transform.localPosition = new Vector3 (4 + (list_Heros.Count * -2), 0.1f, 8f);
			_ModelBase.DoAction (ACTION_NAME.ON_IDLE);
			list_Heros.Add(_ModelBase.gameObject);
		}
	}
}
