/*
 * Overhead HP bar that follows one hero on the UI camera, 1.8 units above it. A second slider
 * trails the main one, draining toward it each frame to show recent damage. The bar hides itself
 * once the hero has no controller or is in the die state, and rebornGo shows it again full.
 */
using UnityEngine;

public class PvpUiHpCtrl : MonoBehaviour {

    public UISlider        hpSlider;
    public UISlider        hpDeltaSlider;
    
    private PlayerStatusController       playerCtrl;
    private float           mDeltaFillAmountSpeed = 0.01f;

    void Update() 
	{
        // Once deactivated, Update no longer runs, so only rebornGo brings the bar back.
        if (playerCtrl == null || playerCtrl.GetComponent<PlayerStatusController>().voState is LiveStateDie)
        {
            gameObject.SetActive(false);
            return;
        }

        Vector3 hpPosition = UiTools.WorldPositionTo2DCameraPosition(UIManager.mInstance.uiCamera.camera, playerCtrl.gameObject.transform.position + Vector3.up * 1.8f);
        transform.position = hpPosition;
        int maxHp = playerCtrl.getMaxHp();
        hpSlider.value = (float)playerCtrl.myHp / (float)maxHp;
        if (hpDeltaSlider.value > hpSlider.value)
        {
            // The trail drops 0.01 per frame, so falling from 1.0 to 0.6 takes about 40 frames; it
            // never moves up.
            hpDeltaSlider.value -= mDeltaFillAmountSpeed;
        }

	}
    
    public void Init(PlayerStatusController playerCtrl)
    {
        this.playerCtrl = playerCtrl;
        gameObject.GetComponent<UIWidget>().depth = 0;
        
        Vector3 hpPosition = UiTools.WorldPositionTo2DCameraPosition(UIManager.mInstance.uiCamera.camera, playerCtrl.gameObject.transform.position + Vector3.up * 1.8f);
        transform.position = hpPosition;
        transform.localScale = Vector3.one;
        hpSlider.value = (float)playerCtrl.myHp / (float)playerCtrl.getMaxHp();
        hpDeltaSlider.value = hpSlider.value;
        // Heroes of the local hero's race type get a green bar; otherwise race type 1 gets red and
        // any other race keeps the prefab's sprites.
        if (playerCtrl.raceType == PvpManager.Instance.masterGo.GetComponent<PlayerStatusController>().raceType)
        {
            hpSlider.gameObject.GetComponent<UISprite>().spriteName = "green tiao";
            hpDeltaSlider.gameObject.GetComponent<UISprite>().spriteName = "red tiao jianjin";
        }
        else if (playerCtrl.raceType == 1)
        {
            hpSlider.gameObject.GetComponent<UISprite>().spriteName = "red tiao";
            hpDeltaSlider.gameObject.GetComponent<UISprite>().spriteName = "red tiao jianjin";
        }

    }


    public void rebornGo()
    {
        gameObject.SetActive(true);
        hpSlider.value = 1;
        hpDeltaSlider.value = 1;
    }

    
	
}
