using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scroll list whose rows are pooled copies of one template row. UpdateListItem shows one row per
/// list index, reusing rows made earlier: each shown row gets InitView, then UpdateView_Index with
/// the index it stands for; rows past the count are hidden, not destroyed.
/// </summary>
public class LoopScrollView : MonoBehaviour
{
    /// <summary>The template row; it carries the BaseScrollItem that fills a row.</summary>
    public GameObject itemPrefab;
    /// <summary>Distance between two rows, in the list's direction.</summary>
    public float cellSize = 100f;

    private bool _vertical = true;
    private List<BaseScrollItem> _items = new List<BaseScrollItem>();

    /// <summary>vertical lays rows downwards, otherwise to the right. The template itself stays hidden.</summary>
    public void Init(bool vertical)
    {
        _vertical = vertical;
        if (itemPrefab != null)
        {
            itemPrefab.SetActive(false);
        }
    }

    /// <summary>Hides every row, so the next UpdateListItem rebuilds from the first.</summary>
    public void Reset()
    {
        for (int i = 0; i < _items.Count; i++)
        {
            _items[i].gameObject.SetActive(false);
        }
    }

    public void UpdateListItem(int count)
    {
        for (int i = 0; i < count; i++)
        {
            BaseScrollItem item = i < _items.Count ? _items[i] : CreateItem();
            item.gameObject.SetActive(true);
            item.transform.localPosition = _vertical ? new Vector3(0f, -i * cellSize, 0f) : new Vector3(i * cellSize, 0f, 0f);
            item.InitView();
            item.UpdateView_Index(i);
        }
        for (int i = count; i < _items.Count; i++)
        {
            _items[i].gameObject.SetActive(false);
        }
    }

    private BaseScrollItem CreateItem()
    {
        GameObject go = NGUITools.AddChild(gameObject, itemPrefab);
        BaseScrollItem item = go.GetComponent<BaseScrollItem>();
        if (item == null)
        {
            item = go.AddComponent<BaseScrollItem>();
        }
        _items.Add(item);
        return item;
    }
}
