/*
 * Frames a target widget with four mask sprites placed left of, above, right of and below its
 * BoxCollider, leaving a hole over the target. A click on any mask calls an optional callback.
 * ChangeData must come first: it stores the target and its collider, reparents under UIManager,
 * places the masks around the collider and moves the whole mask onto the target plus an offset.
 * The masks start almost transparent.
 */
using UnityEngine;

public class TipsBgMask : MonoBehaviour
{
    public UISprite Spr_Mask0;      // 左侧
    public UISprite Spr_Mask1;      // 上侧
    public UISprite Spr_Mask2;      // 右侧
    public UISprite Spr_Mask3;      // 下侧

    private Transform _target;
    private Vector3 _offsetPosition;
    /// <summary>
    /// Shared by all four masks. When it is null, clicks do nothing.
    /// </summary>
    private Callback _onClickHandler;
    private BoxCollider _targetCollider;

    void OnEnable()
    {

    }

    void Start()
    {
        // Start runs once, so adding with += here does not stack handlers when the object is
        // re-enabled.
        UIEventListener.Get(Spr_Mask0.gameObject).onClick += OnMaskClickHandler;
        UIEventListener.Get(Spr_Mask1.gameObject).onClick += OnMaskClickHandler;
        UIEventListener.Get(Spr_Mask2.gameObject).onClick += OnMaskClickHandler;
        UIEventListener.Get(Spr_Mask3.gameObject).onClick += OnMaskClickHandler;
    }

    void OnDisable()
    {

    }

    public void ChangeData(Transform target, Vector3 offsetPosition = new Vector3(), Callback OnClickHandler = null)
    {
        _target = target;
        _offsetPosition = offsetPosition;
        _onClickHandler = OnClickHandler;
        // InitMaskPosition sizes the hole from this collider, so it must be stored before InitUI
        // runs.
        _targetCollider = target.gameObject.GetComponent<BoxCollider>();
        // Scale is reset after reparenting so the new parent's scale does not distort the mask
        // offsets.
        transform.parent = UIManager.mInstance.transform;
        transform.localScale = Vector3.one;
        InitUI();
    }

    /// <summary>
    /// This adds to the current local position, so repeated calls accumulate.
    /// </summary>
    public void SetOffsetPosition(Vector2 offsetPosition)
    {
        Vector3 pos = transform.localPosition;
        pos.x += offsetPosition.x;
        pos.y += offsetPosition.y;
        transform.localPosition = pos;
    }

    public void SetMaskAlpha(bool isAlpha, float alpha = 1.0f)
    {
        // When isAlpha is true the alpha argument is ignored and 0.01 is used.
        Spr_Mask0.alpha = Spr_Mask1.alpha = Spr_Mask2.alpha = Spr_Mask3.alpha = isAlpha ? 0.01f : alpha;
    }

    public void SetMaskColor(Color color)
    {
        Spr_Mask0.color = Spr_Mask1.color = Spr_Mask2.color = Spr_Mask3.color = color;
    }

    private void InitUI()
    {
        InitMaskPosition();
        InitOffsetPosition();
        SetMaskAlpha(true); // 为了优化
    }

    private void InitOffsetPosition()
    {
        // The target's world position is copied first, then the offset is added in local space.
        transform.position = _target.position;
        Vector3 pos = transform.localPosition;
        pos.x += _offsetPosition.x;
        pos.y += _offsetPosition.y;
        pos.z += -1000;     // 过程动画时Z轴永远>0,保证Mask在动画后此时在顶层
        transform.localPosition = pos;

    }

    private void InitMaskPosition()
    {
        // Example: a collider 201 wide gives ceil(100.5) = 101, so the left mask sits at x=-111
        // and the right at x=111. The top and bottom masks get width 111+111+1 = 223 and sit at
        // ±(height/2+10).
        Spr_Mask0.transform.localPosition = new Vector3(-Mathf.CeilToInt(_targetCollider.size.x / 2.0f) - 10, Spr_Mask0.transform.localPosition.y, Spr_Mask0.transform.localPosition.z);                               // MASK0
        Spr_Mask2.transform.localPosition = new Vector3(Mathf.CeilToInt(_targetCollider.size.x / 2.0f) + 10, Spr_Mask2.transform.localPosition.y, Spr_Mask2.transform.localPosition.z);                                // MASK2
        // The top and bottom masks keep their own x, rounded up and then shifted by 0.25.
        Spr_Mask1.transform.localPosition = new Vector3(Mathf.CeilToInt(Spr_Mask1.transform.localPosition.x) - 0.25f, _targetCollider.size.y / 2.0f + 10, Spr_Mask1.transform.localPosition.z);                // MASK1
        Spr_Mask3.transform.localPosition = new Vector3(Mathf.CeilToInt(Spr_Mask3.transform.localPosition.x) - 0.25f, -_targetCollider.size.y / 2.0f - 10, Spr_Mask3.transform.localPosition.z);                // MASK3

        // 遮罩长宽初始化
        Spr_Mask1.width = Spr_Mask3.width = (int)(-Spr_Mask0.transform.localPosition.x + Spr_Mask2.transform.localPosition.x) + 1;
    }

    private void OnMaskClickHandler(GameObject go)
    {
        if (_onClickHandler != null) _onClickHandler();
    }
}
