/*
 * Drives the module guide mask: a skip button that ends the current guide, and a tip bubble
 * positioned from guide data, with its character sprite and text placed on the side matching the
 * bubble.
 */
using UnityEngine;

public class ModuleGuideMaskScrip : MonoBehaviour
{

    public UISprite tipContent;
    public UILabel tipText;
    public UISprite jinglinPic;

    public GameObject m_pJumpGuide;

    public void OnEnable()
    {
        UIEventListener.Get(m_pJumpGuide).onClick = JumpGuide_OnClickHandler;
    }

    public void JumpGuide_OnClickHandler(GameObject target)
    {
        if(null == target)
        {
            return;
        }

        // The skip flag is set before FinishGuide runs; then the mask is closed as hidden and this
        // object is destroyed.
        ModuleGuideManager.Instance.m_isJumpGuide = true;
        ModuleGuideManager.Instance.FinishGuide();
        UIManager.mInstance.Close(HudType.GuideMask, PanelCloseType.Hidden);

        //Destroy
        GameObject.Destroy(this.gameObject);
    }

	public void SetInfo(ModuleGuideModel data)
    {
        // Guides without tips just hide the bubble.
        if(string.IsNullOrEmpty(data.tips))
        {
            tipContent.gameObject.SetActive(false);
            return;
        }

        tipContent.gameObject.SetActive(true);

        tipText.text = Locallanguage.Get(data.tips);

        tipContent.transform.localPosition = new Vector3(data.tipDx, data.tipDy, -800f);
        // A bubble left of center puts the sprite on the left facing its default way; otherwise
        // the sprite goes right, mirrored 180 degrees about Y, and the text shifts left.
        if(tipContent.transform.localPosition.x < 0f)
        {
            jinglinPic.transform.localPosition = new Vector3(-136.52f, 43.8f, 0.0f);
            jinglinPic.transform.localRotation = Quaternion.Euler(0f, 0, 0);

            tipText.transform.localPosition = new Vector3(-27.8f, 30.0f, 0.0f);
        }
        else
        {
            jinglinPic.transform.localPosition = new Vector3(132.08f, 43.8f, 0.0f);
            jinglinPic.transform.localRotation = Quaternion.Euler(0f, 180, 0);

            tipText.transform.localPosition = new Vector3(-168.97f, 30.0f, 0.0f);
        }
	}

    void OnDisable()
    {

    }
}
