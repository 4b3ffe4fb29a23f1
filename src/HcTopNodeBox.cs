/*
 * Shows one node in the top strip: a 0.75-scale ItemBox with a border sprite. A click on the item
 * is passed on as OnClickHandler(this). ChangeData shows the border and marks the item selected,
 * and ChangeBorder sets the border and the selection together.
 */
using game.module.question;
using UnityEngine;

public class HcTopNodeBox : MonoBehaviour
{
    public Callback<HcTopNodeBox> OnClickHandler;

    public UISprite Spr_Guide;

    public UISprite Spr_Border;

    private ItemBox _itemBox;

    private int _id;

    private bool _isEnd;

    public ItemBox ItemBox
    {
        get
        {
            return _itemBox;
        }
    }

    public void ChangeBorder(bool isShow)
    {
        _itemBox.SetSelected(isShow, true);
        NGUITools.SetActive(Spr_Border.gameObject, isShow);
    }

    public void ChangeData(int id)
    {
        _id = id;
        NGUITools.SetActive(Spr_Border.gameObject, true);
        InitItemBox();
    }

    private void InitItemBox()
    {
        if (_itemBox == null)
        {
            // Made once and reused, so later ChangeData calls only change the item id.
            _itemBox = Singleton<HudManager>.Instance.CreateItemBox(transform, new Vector3(), false);
            _itemBox.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
            _itemBox.OnClickHandler = OnItemClickHandler;
        }
        _itemBox.ChangeData(_id, 0, GridItemNumType.None);
        _itemBox.SetSelected(true, true);
    }

    private void OnItemClickHandler(ItemBox itemBox)
    {
        if (OnClickHandler != null)
        {
            OnClickHandler(this);
        }
    }
}
