/*
 * Keeps a static reference to the instance set in Start and places a delivered model prefab under
 * the character panel's 3D holder.
 */
using UnityEngine;

/// <summary>
///   角色界面3D模型脚本
/// </summary>
public class CharaThreeDScript : MonoBehaviour
{
    #region 变量

    private static CharaThreeDScript m_Instance;

    public static CharaThreeDScript Instance
    {
        get { return m_Instance; }
    }

    public GameObject go_Hero;

    string str_HeroName = "SK_FA_Hero_Shaliye";

    #endregion

    #region Unity回调
    void Start()
    {
        // Instance stays null until this Start has run.
        m_Instance = this;
    }


    void Update()
    {
    }

    #endregion
     

    /// <summary>
    ///   模型预设下载回调
    /// </summary>
    /// <param name="t"> T.</param>
    void DownLoadHandler(Transform t)
    {
        // Only the first delivered model is instantiated; later calls do nothing while go_Hero is
        // set. It goes under go_3DCharacter of the CharaInterfaceScript on this same GameObject,
        // scaled to 275, turned 156 degrees about Y and moved to the UI layer.
        if (go_Hero == null)
        {
            go_Hero = NGUITools.AddChild(gameObject.GetComponent<CharaInterfaceScript>().go_3DCharacter, t.gameObject);

            go_Hero.transform.localPosition = Vector3.zero;
            go_Hero.transform.localScale = new Vector3(275f, 275f, 275f);
            go_Hero.transform.localRotation = Quaternion.Euler(0f, 156f, 0f);

            NGUITools.SetLayer(go_Hero, LayerMask.NameToLayer("UI"));
        }
    }
}
