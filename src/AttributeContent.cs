/*
 * Builds a vertical stack of four attribute rows for one hero and reports the stack's height to
 * its container. ChangeData stores the hero and calls AddAttributeItem once per row. Each call
 * places a new row prefab under this transform, 45 units below the previous row, and passes it the
 * hero's proto id. Rows are removed only in OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttributeContent : MonoBehaviour
{
    private HeroCore _HeroCore;
    private int _Height;
    private List<AttributeItem> _AttributeItemList = new List<AttributeItem>();

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
        for (int i = 0; i < _AttributeItemList.Count; i++)
        {
            Destroy(_AttributeItemList[i].gameObject);
        }
        _AttributeItemList.Clear();
    }

    public int Height { get { return _Height; } }

    public void ChangeData(HeroCore heroCore)
    {
        _HeroCore = heroCore;
        AddAttributeItem(AttributeType.Hp, 0);
        AddAttributeItem(AttributeType.None, 1, OtherAttributeType.Fight);
        AddAttributeItem(AttributeType.Magic, 2);
        AddAttributeItem(AttributeType.Attack, 3);
    }

    private void AddAttributeItem(AttributeType attributeType, int index, OtherAttributeType otherAttributeType = OtherAttributeType.None)
    {
        GameObject items = Singleton<HudManager>.Instance.Create("FunctionNoticePanel/Items/AttributeItem", transform);
        // Rows grow downward from y = 0, so index 2 sits at y = -90.
        items.transform.localPosition = new Vector3(0, -index * 45, 0);
        AttributeItem item = items.GetComponent<AttributeItem>();
        item.ChangeData(index, _HeroCore.mProtoId, attributeType, otherAttributeType);
        _AttributeItemList.Add(item);
        // The height is overwritten by every row, so after the last row (index 3) it is 3 * 45 +
        // 22 = 157.
        _Height = index * 45 + 22;
    }
}
