/*
 * Keeps a craft fighter's overhead bar on screen. Init binds it to one controller. After that,
 * each frame Update hides the bar once the fighter is gone or dead; otherwise it places the bar
 * above the fighter and refreshes the fill. The trailing bar then drops toward the main bar.
 */
using UnityEngine;

/// <summary>
/// Overhead hp bar of a craft fighter; a second bar trails behind to show recent loss. Allies of
/// the camera's fighter get green, the other side red.
/// </summary>
public class CraftUiHpCtrl : MonoBehaviour
{
    public UISlider hpSlider;
    public UISlider hpDeltaSlider;

    private CraftStatusController craftCtrl;
    /// <summary>
    /// Fixed step per frame, so a drop from 1.0 to 0.5 takes 50 frames at any frame rate.
    /// </summary>
    private float mDeltaFillAmountSpeed = 0.01f;

    void Update()
    {
        if (craftCtrl == null || craftCtrl.voState is LiveStateDie)
        {
            gameObject.SetActive(false);
            return;
        }
        FollowTarget();
        changeHp();
        if (hpDeltaSlider.value > hpSlider.value)
        {
            hpDeltaSlider.value -= mDeltaFillAmountSpeed;
        }
    }

    public void Init(CraftStatusController ctrl)
    {
        craftCtrl = ctrl;
        UIWidget widget = gameObject.GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.depth = 0;
        }
        FollowTarget();
        transform.localScale = Vector3.one;
        changeHp();
        // Starts the trailing bar level with the main bar, so no loss shows on the first frame.
        hpDeltaSlider.value = hpSlider.value;
        GameObject masterGo = SingletonUnity<CraftManager>.Instance.masterGo;
        // Without a camera fighter, every bar is red.
        bool isFriend = masterGo != null && masterGo.GetComponent<VoStatusControll>().raceType == ctrl.raceType;
        hpSlider.gameObject.GetComponent<UISprite>().spriteName = isFriend ? "green tiao" : "red tiao";
        hpDeltaSlider.gameObject.GetComponent<UISprite>().spriteName = "red tiao jianjin";
    }

    /// <summary>
    /// 刷新血量
    /// </summary>
    public void changeHp()
    {
        if (craftCtrl == null)
        {
            return;
        }
        gameObject.SetActive(true);
        int maxHp = craftCtrl.getMaxHp();
        // 300 of 1200 hp gives 0.25; a max hp of 0 gives an empty bar instead of a division by
        // zero.
        hpSlider.value = maxHp > 0 ? Mathf.Clamp01(craftCtrl.myHp / (float)maxHp) : 0f;
    }

    private void FollowTarget()
    {
        transform.position = UiTools.WorldPositionTo2DCameraPosition(UIManager.mInstance.uiCamera.camera, craftCtrl.gameObject.transform.position + Vector3.up * 1.8f);
    }
}
