/*
 * Shows a hero's head icon as a marker on a minimap and keeps it following the hero. Init binds
 * the hero, sets the icon and tints the border red for the enemy side. Update then moves the
 * marker every sixth frame and hides it once the hero is gone or dead, and heroReborn shows it
 * again.
 */
using UnityEngine;

public class PvpUiMiniHead:MonoBehaviour
{
    public UISprite head_icon;
    public UISprite head_border;
    private PlayerStatusController playerCtrl;
    private float mDeltaFillAmountSpeed = 0.01f;
    void Update()
    {
        // Once the object is hidden, Unity stops calling Update, so only heroReborn brings the
        // marker back.
        if (null == playerCtrl || playerCtrl.GetComponent<PlayerStatusController>().voState is LiveStateDie)
        {

            if (this.gameObject.activeSelf == true)
            {
                this.gameObject.SetActive(false);
                return;
            }
        }
        if (Time.frameCount % 6 == 0)
        {
            updatePosition();
        }
    }

    public void Init(PlayerStatusController playerCtrl)
    {
        this.playerCtrl = playerCtrl;
        head_icon.spriteName = playerCtrl.heroModel.battle_head_icon;
        if (SingletonUnity<PvpManager>.Instance.MySide != playerCtrl.MyPvpSide)
        {
            head_border.color = new Color(1,0,0);
        }
        updatePosition();
    }

    private void updatePosition()
    {
        float posx = playerCtrl.gameObject.transform.position.x;
        float posz = playerCtrl.gameObject.transform.position.z;
        // World x drives the vertical axis and z the horizontal, at 125/14 map units per world
        // unit around 125. For example, x=0,z=0 gives (125,125) and x=14,z=-14 gives (0,0).
        float posy = 125 - posx * (125 / 14.0f);
        float posx2 = 125 + posz * (125 / 14.0f);
        this.gameObject.transform.localPosition = new Vector3(posx2,posy,0);
    }

    public void heroReborn()
    {
        this.gameObject.SetActive(true);
        updatePosition();
    }
}
