/*
 * Fills a monster info card from the MonsterList table: level, quality text and color, a row of
 * stars, and a 3D hero model posed under Obj_Body. ChangeData sets the data and builds the model;
 * each call removes the previous model first, and disabling the card removes the model too.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterBodyContent : MonoBehaviour
{
    public UILabel Lab_Lv;
    public UILabel Lab_Quality;
    public UISprite Spr_Quality;
    public List<UISprite> starList;

    public Transform Obj_Body;

    int _id;
    int _index;
    MonsterModel _monsterModel;
    AvatarBase _avatar;

    void OnDisable()
    {
        if (_avatar != null)
        {
            _avatar.Remove();
        }
        _avatar = null;
    }

    public void ChangeData(int id, int index)
    {
        _id = id;
        _index = index;

        _monsterModel = CTable<int, MonsterModel, MonsterList>.Find(_id);

        Lab_Lv.text = _monsterModel.lv + "";
        // The quality text is wrapped in the color prefix from CFTools, and "[-]" closes that NGUI
        // color tag.
        Lab_Quality.text = CFTools.HeroQualityColorStr(_monsterModel.quality) + CFTools.GetQulityTypeAdd(_monsterModel.quality) + "[-]";
        Spr_Quality.color = CFTools.HeroQualityColor(_monsterModel.quality);

        // The first star slots, as many as the monster's star value, get the filled sprite; for
        // example, 3 stars in 5 slots gives three filled and two empty.
        for (int i = 0; i < starList.Count; i++)
        {
            if (i < _monsterModel.star)
            {
                starList[i].spriteName = "star mini";
            }
            else
            {
                starList[i].spriteName = "emptyStar";
            }
        }

        AddModel();
    }

    void AddModel()
    {
        if (_avatar != null)
        {
            _avatar.Remove();
        }
        _avatar = null;

        HeroModel hModel = CTable<int, HeroModel, HeroList>.Find(_monsterModel.hero);

        // A hero id of 0 logs an error with the monster id and leaves the card without a model.
        if (_monsterModel.hero == 0)
        {
            Debug.LogError("id不存在," + _id);
            return;
        }

        _avatar = Singleton<ModelManager>.Instance.Create<AvatarBase>(hModel.prefab, transform.position);

        if (_avatar != null)
        {
            _avatar.DoAction(ACTION_NAME.ON_WIN);
            _avatar.fxFollow.gameObject.SetActive(false);
            _avatar.tran.parent = Obj_Body;
            _avatar.tran.localEulerAngles = new Vector3(0, 180, 0);
            _avatar.tran.localPosition = new Vector3(0, 0, 0);
            // The model is placed at the Obj_Body origin, turned 180 degrees, scaled to 125, moved
            // to the UI layer and given the render queue component before FXTools.Scale runs on
            // it.
            _avatar.tran.localScale = new Vector3(125f, 125f, 125f);
           
            ChangeLayer.Set(_avatar.gameObject, LayerString.UI);
            ChangeChildrenRenderQ CRQ = _avatar.gameObject.AddComponent<ChangeChildrenRenderQ>();
            
            FXTools.Scale(_avatar.gameObject);
        }
    }
}
