/*
 * Shows one monster in the battle summary. ChangeData looks the id up in MonsterList and fills the
 * level, quality text and colour, star sprites and boss marker. AddModel then spawns the hero's
 * model as a UI-layer avatar under Obj_Body. The avatar is removed on disable or before a new one
 * is made, and BattleSummaryPanel reads Avatar and Heromodel to play random actions.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterBody : MonoBehaviour
{
	public UILabel Lab_Lv;
	public UILabel Lab_Quality;
	public UISprite Spr_Quality;
	public UISprite Spr_Boss;

	public List<UISprite> starList;
	public Transform Obj_Body;

	private MonsterModel _monsterModel;
	private AvatarBase _avatar;
	private HeroModel _HeroModel;
	private int _index;

	public AvatarBase Avatar
	{
		get { return _avatar; }
	}

	public HeroModel Heromodel
	{
		get { 
			return _HeroModel; }
	}

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	private void OnEnable()
	{

	}

	/// <summary>
	/// 隐藏的时候清除对应模型
	/// Raises the disable event.
	/// </summary>
	private void OnDisable()
	{
		if(_avatar != null)
		{
			_avatar.Remove();
		}

		_avatar = null;
	}

	/// <summary>
	/// Changs the data.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="index">Index.</param>
	public void ChangeData(int id, int index)
	{
		_index = index;
		_monsterModel = CTable<int, MonsterModel, MonsterList>.Find(id);

		Spr_Boss.gameObject.SetActive(_monsterModel.type == 2);

		Lab_Lv.text = _monsterModel.lv + "";
		Lab_Quality.text = CFTools.HeroQualityColorStr(_monsterModel.quality) + CFTools.GetQulityTypeAdd(_monsterModel.quality) + "[-]";

		Spr_Quality.color = CFTools.HeroQualityColor(_monsterModel.quality);

		// 设置星星
		for (int i = 0; i < starList.Count; i++)
		{
			// Stars fill from the left, e.g. star 2 with five sprites gives two "star mini" and
			// three "emptyStar".
			if (i < _monsterModel.star)
			{
				starList[i].spriteName = "star mini";
			} else {
				starList[i].spriteName = "emptyStar";
			}
		}

		AddModel();

	}

	/// <summary>
	/// 添加伙伴模型
	/// </summary>
	private void AddModel()
	{
		if(_avatar != null)
		{
			_avatar.Remove();
		}
		_avatar = null;

		// The hero model is looked up before the hero 0 check, so Heromodel is assigned from
		// Find(0) even though no avatar is created.
		_HeroModel = CTable<int, HeroModel, HeroList>.Find(_monsterModel.hero);
		if(_monsterModel.hero == 0)
		{
			return;
		}
		_avatar = Singleton<ModelManager>.Instance.Create<AvatarBase>(_HeroModel.prefab, transform.position);

		if(_avatar != null)
		{
			_avatar.DoAction(ACTION_NAME.ON_IDLE);
			_avatar.fxFollow.gameObject.SetActive(false);
			_avatar.tran.parent = Obj_Body;
			// Turned 180 degrees on Y and scaled up 115 times to fit the body slot in UI space.
			_avatar.tran.localEulerAngles = new Vector3(0, 180, 0);
			_avatar.tran.localPosition = new Vector3(0, 0, 0);
			_avatar.tran.localScale = new Vector3(115, 115, 115);

			//设置Layer为UI
			ChangeLayer.Set(_avatar.gameObject, LayerString.UI);

			//播放缩放动画来弹出
			FXTools.Scale(_avatar.gameObject);
		}
	}
}
