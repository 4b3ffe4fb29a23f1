/*
 * One head-frame entry. Init or InitBaseHead sets its sprite and id, and SetButtonState enables
 * the unlock button only when the shard slider is full. Unlock sends a combine request for
 * baseHeadId; both buttons then pass this entry to IconItemOnClickHandler if one is assigned.
 * Click handlers are reassigned in OnEnable each time the entry is enabled.
 */
using game.module.question;
using UnityEngine;

public class SetGetHeadIconContentScript : MonoBehaviour
{
    #region 定义脚本内用变量
    public UIPanel m_pShards;
    public UIPanel m_pVIP;
    public UISprite m_pHeadIcon;
    public UISprite m_pIcon;
    public UISlider m_pSlider;
    public UIButton m_pOpenBtn;
    public UIButton m_pUseICon;

    public UILabel m_pShardLabel;
    public UILabel m_pVIPLabel;
    public UILabel m_pProgress;
    public UISprite m_pLock;
    public UISprite m_pSprDi;

    #endregion

    #region 定义
    public delegate void IconItemOnClickDelegate(SetGetHeadIconContentScript itemScript);

    public IconItemOnClickDelegate IconItemOnClickHandler;

    [HideInInspector]
    public int baseHeadId;

    [HideInInspector]
    public game.module.equip.HeroInfo data;

    [HideInInspector]
    public HeroCore core;

    #endregion

    #region Unity回调

    void OnEnable()
    {
        UIEventListener.Get(m_pOpenBtn.gameObject).onClick = UnclockIcon_OnClickHandler;
        UIEventListener.Get(m_pUseICon.gameObject).onClick = UseIcon_OnClickHandler;
    }

    void OnDisable()
    {

    }

    #endregion


    /// <summary>
    ///  设置按钮状态
    /// </summary>
    public void SetButtonState()
    {
        // The button changes only while the shard panel is active; when it is hidden the button
        // keeps its last state. A slider at 1 or more enables the collider and sets white; below
        // that it disables the collider and sets grey.
        if (m_pShards.gameObject.activeSelf == true)
        {
            if (m_pSlider.value >= 1f)
            {
                m_pOpenBtn.GetComponent<BoxCollider>().enabled = true;
                m_pOpenBtn.defaultColor = Color.white;
            }
            else
            {
                m_pOpenBtn.GetComponent<BoxCollider>().enabled = false;
                m_pOpenBtn.defaultColor = Color.gray;
            }
        }
    }

    /// <summary>
    ///   解锁头像框按钮回调
    /// </summary> 
    public void UnclockIcon_OnClickHandler(GameObject target)
    {
        C2SCombineFrame msg = new C2SCombineFrame();
        msg.target_frame_id = baseHeadId;
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SCombineFrame);
        // The callback runs after the request is sent; a null handler just skips the notification.
        if (IconItemOnClickHandler != null)
        {
            IconItemOnClickHandler.Invoke(this);
        }
        Debug.Log(msg.target_frame_id + "=================");
    }

    void HeadFrameIconHandler(S2CChangeHeadFrame arg1)
    {
        baseHeadId = arg1.new_head_frame_id;
    }

    /// <summary>
    ///   使用头像框按钮回调
    /// </summary> 
    public void UseIcon_OnClickHandler(GameObject target)
    {
        C2SChangeHeadFrame msg = new C2SChangeHeadFrame();
        msg.target_frame_id = baseHeadId;
        if (IconItemOnClickHandler != null)
        {
            IconItemOnClickHandler.Invoke(this);
        }
    }

    #region Method
    public void Init(game.module.equip.HeroInfo info)
    {
        data = info;
        // The sprite comes from the hero core found by template id, while data keeps the full hero
        // info.
        core = Singleton<PlayerCore>.Instance.FindHeroCore(info.template_id);

        m_pHeadIcon.spriteName = core.heroModel.icon;
    }

    public void Init(int id)
    {
        core = Singleton<PlayerCore>.Instance.FindHeroCore(id);
        m_pHeadIcon.spriteName = core.heroModel.icon;
    }

    public void InitBaseHead(HeadFrameModel BaseHeadInfo)
    {
        baseHeadId = BaseHeadInfo.id;
        // The sprite name is looked up again in the table by id rather than taken from the passed
        // model.
        m_pHeadIcon.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(baseHeadId).icon_name;
    }

    #endregion
}
