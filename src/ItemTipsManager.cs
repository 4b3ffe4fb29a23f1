/*
 * Places tips beside the UI element that asked for them, with at most one tip left open after each
 * Show. Show clears every existing tip and the background mask, then creates a tip prefab named
 * after the tip type under the UI root and feeds it the data. It also creates a fresh mask for the
 * target, records the tip under that target and positions it. Placement adds an anchor offset
 * worked out from the target's collider and the tip's reported size, and AdjustFinalPosition then
 * pulls the tip back inside the screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemTipsManager : Singleton<ItemTipsManager>
{
    /// <summary>
    /// Holds the open tips keyed by the Transform they belong to. Show calls Clear first, so Add
    /// never meets a key that is already present.
    /// </summary>
    private Dictionary<Transform, ItemTipsBase> _tipPool = new Dictionary<Transform, ItemTipsBase>();

    TipsBgMask _tipsBgMask;

    //调试添加
    public ItemTipsBase ShowByDebug(string info, Transform target, TipsPositionType type, Vector2 offsetPosition = new Vector2())
    {
        // Debug tips appear only when the game manager's OpenTips flag is set, and their mask is
        // made fully transparent.
        if (!SingletonUnity<GameManager>.Instance.OpenTips)
        {
            return null;
        }
        ItemTipsBase tips = Show(info, target, type, offsetPosition);
        ItemTipsManager.Instance.SetMaskAlpha(false, 0f);
        return tips;
    }

    //调试添加
    public void ClearByDebug(Transform target)
    {
        if (!SingletonUnity<GameManager>.Instance.OpenTips)
        {
            return;
        }
        Clear(target);
    }

    public  ItemTipsBase Show(string info, Transform target, TipsPositionType type ,Vector2 offsetPosition = new Vector2())
    {
        ItemTipsBase tips = Show(info, target, ItemTipsType.TextTips,type, offsetPosition);
        return tips;
    }

    public ItemTipsBase Show(string info, Transform target, Vector3 golbalPosition, Vector2 offsetPosition = new Vector2())
    {
        ItemTipsBase tips = Show(info, target, ItemTipsType.TextTips, golbalPosition, offsetPosition);
        return tips;
    }
    

    public ItemTipsBase Show(object info, Transform target, ItemTipsType tipType, TipsPositionType posType ,Vector2 offsetPosition=new Vector2())
    {
        Clear();

        ItemTipsBase itemTipBase = GetItemTipBase(info, tipType, target);
        _tipPool.Add(target,itemTipBase);

        // CenterByScreen anchors on the tip's own spawn position under the UI root instead of on
        // the target.
        Vector3 golbalPosition = posType == TipsPositionType.CenterByScreen ? itemTipBase.transform.position : target.position;
        Vector3 offsetNew = GetResultOffsetLocalPosition(itemTipBase,target, posType, offsetPosition);
        AdjustFinalPosition(itemTipBase, golbalPosition, offsetNew);
        return itemTipBase;
    }

    public ItemTipsBase Show(object info, Transform target, ItemTipsType tipType, Vector3 golbalPosition,  Vector2 offsetPosition = new Vector2())
    {
        Clear();

        ItemTipsBase itemTipBase = GetItemTipBase(info, tipType, target);
        _tipPool.Add(target, itemTipBase);

        AdjustFinalPosition(itemTipBase, golbalPosition, offsetPosition);
        return itemTipBase;
    }
    
    /// <summary>
    /// 清空全部
    /// </summary>
    public void Clear()
    {
        // The keys are copied first because removing from a Dictionary while enumerating it
        // throws.
        List<Transform> removeKeys = new List<Transform>();
        foreach (KeyValuePair<Transform, ItemTipsBase> tip in _tipPool)
        {
            removeKeys.Add(tip.Key);
        }
        for (int i = 0; i < removeKeys.Count; i++)
        {
            Clear(removeKeys[i]);
        }
        removeKeys.Clear();
    }

    /// <summary>
    /// 清空指定
    /// </summary>
    public void Clear(Transform target)
    {
        // The mask is destroyed even when the target has no tip.
        ClearMask();
        if (!_tipPool.ContainsKey(target))
        {
            return;
        }
        
        _tipPool[target].Remove();
        _tipPool.Remove(target);
    }
    
    /// <summary>
    /// 清空指定
    /// </summary>
    public void Clear(int instanceID)
    {
        ClearMask();
        foreach (var item in _tipPool)
        {
            if (item.Value.InstanceID == instanceID)
            {
                // Breaking right after Remove ends the enumeration before the changed dictionary
                // is read again.
                _tipPool.Remove(item.Key);
                break;
            }
        }
    }

    /// <summary>
    /// tips信息界面偏移位置
    /// </summary>
    public void SetMaskOffsetPosition(Vector2 offsetPosition)
    {
        if (_tipsBgMask == null)
        {
            return;
        }
        _tipsBgMask.SetOffsetPosition(offsetPosition);
    }
    public void SetMaskAlpha(bool isAlpha, float alpha = 1f)
    {
        if (_tipsBgMask == null)
        {
            return;
        }
        _tipsBgMask.SetMaskAlpha(isAlpha, alpha);
    }

    private Vector3 GetResultOffsetLocalPosition(ItemTipsBase itemTipBase, Transform target, TipsPositionType type, Vector2 offsetPosition)
    {
        Vector3 resultVector3 = Vector3.zero;
        // A BoxCollider is added when missing so that its size can be read as the target's extent.
        BoxCollider boxCollider = target.GetComponent<BoxCollider>();
        if (boxCollider == null)
        {
            target.gameObject.AddComponent<BoxCollider>();
            boxCollider = target.GetComponent<BoxCollider>();
        }
        // Offsets are relative to the target's centre with y pointing up, and the arithmetic
        // treats the tip's origin as its top-left corner. For example, TopCenter with a collider
        // 80 tall and a tip 300 wide and 120 tall gives (-150, 160).
        switch (type)
        {
            case TipsPositionType.TopLeft:
                resultVector3.x -= boxCollider.size.x/2;
                resultVector3.y += boxCollider.size.y/2 + itemTipBase.Height;
                break;
            case TipsPositionType.TopRight:
                resultVector3.x += boxCollider.size.x/2 - itemTipBase.Width;
                resultVector3.y += boxCollider.size.y/2 + itemTipBase.Height;
                break;
            case TipsPositionType.TopCenter:
                resultVector3.x -= itemTipBase.Width / 2;
                resultVector3.y +=  boxCollider.size.y/2 + itemTipBase.Height;
                break;
            case TipsPositionType.CenterLeft:
                resultVector3.x -=  boxCollider.size.x/2 + itemTipBase.Width;
                resultVector3.y +=  itemTipBase.Height/2;
                break;
            case TipsPositionType.CenterRight:
                resultVector3.x +=  boxCollider.size.x/2;
                resultVector3.y +=  itemTipBase.Height /2;
                break;
            case TipsPositionType.BottomLeft:
                resultVector3.x -= boxCollider.size.x/2;
                resultVector3.y -= boxCollider.size.y/2;
                break;
            case TipsPositionType.BottomRight: //底部右边
                resultVector3.x += boxCollider.size.x/2 - itemTipBase.Width;
                resultVector3.y -= boxCollider.size.y/2;
                break;
            case TipsPositionType.BotttomCenter:
                resultVector3.x -= itemTipBase.Width / 2;
                resultVector3.y -= boxCollider.size.y/2;
                break;
            case TipsPositionType.CenterByScreen:
                resultVector3.x -= itemTipBase.Width / 2;
                resultVector3.y += itemTipBase.Height / 2;
                break;
            default:
                break;
        }
        // The caller's offset is added last, on top of the anchor.
        resultVector3.x += offsetPosition.x;
        resultVector3.y += offsetPosition.y;
        return resultVector3;

    }
    /// <summary>
    /// 调整位置，最终actionTips位置， vector2是offset
    /// </summary>
    private void AdjustFinalPosition(ItemTipsBase itemTipBase, Vector3 golbalPosition, Vector2 offsetPosition = new Vector2())
    {
        // The tip is first placed at the world anchor and then shifted in its local space, so
        // offsets are in UI units.
        itemTipBase.transform.position = golbalPosition;

        Vector3 localPosition = itemTipBase.transform.localPosition;

        localPosition.x += offsetPosition.x;
        localPosition.y += offsetPosition.y;

        localPosition.z += -1000;
        itemTipBase.transform.localPosition = localPosition;


        int screenWidth = UIManager.mInstance.Width;
        int screenHeight = UIManager.mInstance.Height;
        Vector3 resultV3 = itemTipBase.transform.localPosition;
        // Left overflow snaps the tip's left edge to the screen edge. Right overflow is checked
        // only for tips that start right of centre, and the tip shifts left by the overflow, e.g.
        // screen width 1280 (half 640), x 500 and a tip 300 wide give x 340.
        if (itemTipBase.transform.localPosition.x < -screenWidth / 2f)
        {
            resultV3.x = -screenWidth / 2f;
        }
        else if (itemTipBase.transform.localPosition.x > 0)
        {
            if (itemTipBase.Width + itemTipBase.transform.localPosition.x > screenWidth / 2f)
            {
                resultV3.x += -itemTipBase.Width + (screenWidth / 2f - itemTipBase.transform.localPosition.x);
            }
        }

        // A tip whose bottom passes the lower edge is raised by the overflow, e.g. half height
        // 360, y -300 and height 120 lift it by 60 to y -240. A tip whose top is above the upper
        // edge snaps to that edge.
        if (itemTipBase.transform.localPosition.y < 0)
        {
            if (itemTipBase.Height - itemTipBase.transform.localPosition.y > screenHeight / 2f)
            {
                resultV3.y += itemTipBase.Height - (screenHeight / 2f - -itemTipBase.transform.localPosition.y);
            }
        }
        else if (itemTipBase.transform.localPosition.y > 0)
        {
            if (itemTipBase.transform.localPosition.y > screenHeight / 2f)
            {
                resultV3.y = screenHeight / 2f;
            }
        }
        itemTipBase.transform.localPosition = resultV3;
    }

    private ItemTipsBase GetItemTipBase( object info , ItemTipsType tipsType, Transform target)
    {
        // The prefab path is "ItemTips/" plus the enum name, e.g. "ItemTips/TextTips".
        ItemTipsBase itemTipBase = HudManager.Instance.Create<ItemTipsBase>("ItemTips/"+tipsType+ "", UIManager.mInstance.transform);
        itemTipBase.ChangeData(info);
        AddMask(target);
        return itemTipBase;
    }

    private void AddMask(Transform target)
    {
        if(_tipsBgMask == null)
        {
            // The mask is created lazily and then pointed at the target. ClearMask destroys it and
            // nulls the field, so each Show that follows a Clear gets a new mask.
            _tipsBgMask = HudManager.Instance.Create<TipsBgMask>("ItemTips/TipsBgMask", UIManager.mInstance.transform);
        }
        
        _tipsBgMask.ChangeData(target,new Vector3(),null);
    
    }

    private void ClearMask() 
    {
        if (_tipsBgMask == null)
        {
            return;
        }
        UnityEngine.Object.Destroy(_tipsBgMask.gameObject);
        _tipsBgMask = null;
    }
}
