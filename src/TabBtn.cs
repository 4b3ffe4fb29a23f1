/*
 * Carries only a RewardBtnType value; Start and Update are empty, so it adds no behavior.
 */
using UnityEngine;

/// <summary>
/// tabBtn: 三个挂在按钮上的标签索递给UIEventListener事件便于区分当前操作的组件
/// </summary>
public class TabBtn : MonoBehaviour
{
    public RewardBtnType rewardBtnType;

    void Start()
    {
    }

    void Update()
    {
    }
}
