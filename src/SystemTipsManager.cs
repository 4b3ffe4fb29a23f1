/*
 * A central factory and registry for on-screen tips: alerts, floating notices and text tips. Each
 * tip is instantiated from a prefab named after its SystemTipsType, given close and depth hooks,
 * and filled with data. It then passes through AddSystemTips, which applies CloseAll replacement,
 * adds the caller's offset, clamps the tip horizontally to the UI width and restacks the
 * same-direction tips of that type. Live tips are kept per type in _systemTipsPool, and a tip's
 * OnCloseHandler removes and destroys its own entry. Public helpers look tips up by message or
 * instance ID and close them by type.
 */
using System.Collections.Generic;
using UnityEngine;

public class SystemTipsManager : Singleton<SystemTipsManager>
{
    /// <summary>
    /// GetSystemTipsList creates each list on first request. Entries keep insertion order with the
    /// newest last, which ResetPosition relies on.
    /// </summary>
    Dictionary<SystemTipsType, List<SystemTipsBase>> _systemTipsPool = new Dictionary<SystemTipsType, List<SystemTipsBase>>();

    /// <summary>
    /// A one-button alert with no callback, so closing it notifies nobody.
    /// </summary>
    public AlertPanel Alert( string msg,string lab_Ok = "", Vector2 offsetLocalPos = default(Vector2), Vector3 globalPos = default(Vector3))
    {
        AlertPanel alertTips = CreateAlertPanel(msg,false,lab_Ok, string.Empty,null,offsetLocalPos,globalPos);
        return alertTips;
    }

    public AlertPanel Alert( string msg, Callback handler, string lab_Ok = "", Vector2 offsetLocalPos = default(Vector2), Vector3 globalPos = default(Vector3))
    {
        AlertPanel alertTips = CreateAlertPanel(msg,false, lab_Ok, string.Empty,null, offsetLocalPos, globalPos);
        alertTips.OnClickHandler = handler;
        return alertTips;
    }

    public AlertPanel Alert(string msg, Callback<AlertParamer> handler, AlertParamer paramer, string lab_Ok = "", Vector2 offsetLocalPos = default(Vector2), Vector3 globalPos = default(Vector3))
    {
        AlertPanel alertTips = CreateAlertPanel(msg, false, lab_Ok, string.Empty, paramer, offsetLocalPos, globalPos);
        alertTips.OnParamerClickHandler = handler;
        return alertTips;
    }

    /// <summary>
    /// Overloads taking a Callback&lt;AlertBtnType&gt; show two buttons so the handler can tell Yes
    /// from Cancel. The other overloads show only OK.
    /// </summary>
    public AlertPanel Alert(string msg, Callback<AlertBtnType> handler, string lab_Ok = "",string lab_Cancel = "", Vector2 offsetLocalPos = default(Vector2), Vector3 globalPos = default(Vector3))
    {
        AlertPanel alertTips = CreateAlertPanel(msg,true, lab_Ok, lab_Cancel,null,offsetLocalPos,globalPos);
        alertTips.OnBtnTypeClickHandler = handler;
        return alertTips;
    }

    public AlertPanel Alert(string msg, Callback<AlertBtnType,AlertParamer> handler, AlertParamer paramer, string lab_Ok = "", string lab_Cancel = "", Vector2 offsetLocalPos = default(Vector2), Vector3 globalPos = default(Vector3))
    {
        AlertPanel alertTips = CreateAlertPanel(msg, true, lab_Ok, lab_Cancel, paramer, offsetLocalPos, globalPos);
        alertTips.OnBtnTypeParamerClickHandler = handler;
        return alertTips;
    }

    public FloatTipsPanel FloatTip(string msg,Vector2 offsetLocalPos = default(Vector2), Vector3 globalPos = default(Vector3),bool limitRepeat = true,float ExistTime = 1 ,bool posSort = true,int StartMoveDis = 0,int EndMoveDis = 100 , string color = "" , DirType dirType = DirType.Up, bool isSmallLab = false, int order = 0)
    {
        // With limitRepeat set, a message already showing as a floating tip is not shown again,
        // and the caller gets null.
        if (limitRepeat && SystemTipsExist( msg, SystemTipsType.FloatTipsPanel))
        {
            return null;
        }

        color =  color == string.Empty ? "ffff00" : color;

        FloatTipsPanel systemTips = CreateTypeSystemTips<FloatTipsPanel>(SystemTipsType.FloatTipsPanel,offsetLocalPos,globalPos,dirType);
        systemTips.ExistTime = ExistTime;
        systemTips.StartMoveDis = StartMoveDis;
        systemTips.EndMoveDis = EndMoveDis;
        systemTips.IsSmallLab = isSmallLab;
        systemTips.ChangeData(msg, color);
        // InitUI must run before AddSystemTips because the background width it sets feeds Width,
        // which the screen clamp and stacking read.
        systemTips.InitUI();
        // A nonzero order overrides the depth 200 set in CreateSystemTips.
        if (order != 0) systemTips.GetComponent<UIPanel>().depth = order;
        AddSystemTips(systemTips, offsetLocalPos,dirType, posSort);
        return systemTips;
    }

    public TextTipsPanel TextTip(string msg,Vector2 offsetLocalPos = default(Vector2), Vector3 globalPos = default(Vector3), Color color = default(Color), int fontSize = 28,bool limitRepeat = true, float ExistTime = 1, bool posSort = true,int StartMoveDis = 0, int EndMoveDis = 100 ,Color gradienTop = new Color(), Color gradienBottom = new Color(),DirType dirType = DirType.Up)
    {
        if (limitRepeat && SystemTipsExist(msg,SystemTipsType.TextTipsPanel))
        {
            return null;
        }

        TextTipsPanel systemTips = CreateTypeSystemTips<TextTipsPanel>(SystemTipsType.TextTipsPanel,offsetLocalPos, globalPos,dirType);
        systemTips.ExistTime = ExistTime;
        systemTips.StartMoveDis = StartMoveDis;
        systemTips.EndMoveDis = EndMoveDis;
        // ChangeData turns default colors into white.
        systemTips.ChangeData(msg, fontSize, color, gradienTop, gradienBottom);
        systemTips.InitUI();
        AddSystemTips(systemTips, offsetLocalPos,dirType, posSort);
        return systemTips;
    }


    public void CloseSystemTipsByType(SystemTipsType systemTipsType)
    {
        List<SystemTipsBase> list = GetSystemTipsList(systemTipsType);
        // Destroy is called on every tip before the list is emptied, so no tip of this type stays
        // tracked.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            GameObject.Destroy(list[i].gameObject);
        }
        list.Clear();
    }
    
    /// <summary>
    /// Installed as each tip's OnCloseHandler. Walking backwards keeps indices valid after
    /// RemoveAt, and every entry equal to the tip is removed.
    /// </summary>
    public void CloseSystemTipsHandler(SystemTipsBase systemTipsBase)
    {
        List<SystemTipsBase> list = GetSystemTipsList(systemTipsBase.SystemTipsType);
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i] == systemTipsBase)
            {
                list.RemoveAt(i);
                GameObject.Destroy(systemTipsBase.gameObject);
            }
        }
    }

    public bool SystemTipsExist(string msg, SystemTipsType systemTipsType)
    {
        List<SystemTipsBase> list = GetSystemTipsList(systemTipsType);
        for (int i = list.Count - 1; i >= 0; i--)
        {
            // An exact, case-sensitive string comparison.
            if (list[i].Msg == msg)
            {
                return true;
            }
        }
        return false;
    }

    public bool SystemTipsExist(string msg)
    {
        foreach (var item in _systemTipsPool)
        {
            for (int i = item.Value.Count - 1; i >= 0; i--)
            {
                if (item.Value[i].Msg == msg)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void ResetPosition(SystemTipsType systemTipsType,DirType dirType = DirType.Up)
    {
        List<SystemTipsBase> systemTipsList = GetSystemTipsList(systemTipsType);
        ResetPosition(systemTipsList,dirType);
    }

    /// <summary>
    /// Never returns null. A missing type gets an empty list added, so even a lookup can grow the
    /// dictionary.
    /// </summary>
    public List<SystemTipsBase> GetSystemTipsList(SystemTipsType type)
    {
        if (!_systemTipsPool.ContainsKey(type))
        {
            _systemTipsPool.Add(type, new List<SystemTipsBase>());
        }
        List<SystemTipsBase> list = _systemTipsPool[type];
        return list;
    }

    /// <summary>
    /// Returns the T component of the first tip found with the given InstanceID, scanning each
    /// type's list newest first. Returns null if nothing matches or the match lacks T.
    /// </summary>
    public T GetInstance<T>( int instanceID) where T : MonoBehaviour
    {
        foreach (var item in _systemTipsPool)
        {
            for (int i = item.Value.Count - 1; i >= 0; i--)
            {
                SystemTipsBase systemTips = item.Value[i];
                if (systemTips.InstanceID == instanceID)
                {
                    T systemTipsType = systemTips.GetComponent<T>();
                    if (systemTipsType != null)
                    {
                        return systemTipsType;
                    }
                }
            }
        }
        return null;
    }


    void AddSystemTips(SystemTipsBase systemTipsBase, Vector2 offsetLocalPos, DirType dirType = DirType.Up,bool posSort = true)
    {
        List<SystemTipsBase> list = GetSystemTipsList(systemTipsBase.SystemTipsType);

        // Closing happens before the new tip is added, so a CloseAll type keeps only the newest
        // tip.
        if (systemTipsBase.ExistType == ExistType.CloseAll)
        {
            CloseSystemTipsByType(systemTipsBase.SystemTipsType);
        }

        list.Add(systemTipsBase);
        ResetSystemTipsPosition(systemTipsBase,offsetLocalPos);
        ResetPosition(list, dirType, posSort);
        // The opening tween runs from 0 to 1 over 0.25 s once the tip is in place.
        systemTipsBase.OpenTween(0, 1, 0.25f, 0);
    }

    /// <summary>
    /// Adds the caller's offset and subtracts 1000 from z, then shifts x so the tip stays within
    /// the UI width. The bounds test uses the position from before the offset. Example with UI
    /// width 1280 and tip width 400: at x -500 the left edge reaches -700, past -640, so x gains
    /// 200 - (640 - 500) = 60. At x 500 it loses 60.
    /// </summary>
    void ResetSystemTipsPosition(SystemTipsBase systemTipsBase,Vector2 offsetLocalPos)
    {
        Vector3 vec = systemTipsBase.transform.localPosition;
        vec.x += offsetLocalPos.x;
        vec.y += offsetLocalPos.y;
        vec.z += -1000f;

        if (systemTipsBase.transform.localPosition.x < 0)
        {
            if (systemTipsBase.Width/2f - systemTipsBase.transform.localPosition.x > UIManager.mInstance.Width / 2f)
            {
                vec.x += systemTipsBase.Width / 2f - (UIManager.mInstance.Width / 2f - -systemTipsBase.transform.localPosition.x);
            }
        }
        else if (systemTipsBase.transform.localPosition.x > 0)
        {
            if (systemTipsBase.Width / 2f + systemTipsBase.transform.localPosition.x > UIManager.mInstance.Width / 2f)
            {
                vec.x += -systemTipsBase.Width / 2f + (UIManager.mInstance.Width / 2f - systemTipsBase.transform.localPosition.x);
            }
        }

        systemTipsBase.transform.localPosition = vec;
    }

    /// <summary>
    /// Restacks the tips of one type that share dirType, starting from the newest. The newest tip's
    /// y is the anchor, and each older tip is placed beyond the previous one, upward by default and
    /// downward for Down or Left. Center-aligned example: the newest at y 0 with height 60 leaves
    /// the edge at 30, so an older tip of height 40 goes to 30 + 20 = 50, with its far edge at 70.
    /// </summary>
    void ResetPosition(List<SystemTipsBase> systemTipsList,DirType dirType = DirType.Up ,bool posSort = true)
    {
        if (posSort == false)
        {
            return;
        }
        List<SystemTipsBase> list = GetSystemTipsListByDir(systemTipsList,dirType);
        // An empty list gives an anchor of 0, and the loop then does nothing.
        float cur_Y = list.Count == 0 ? 0 :list[list.Count - 1].transform.localPosition.y;
        float offset_Y = 0;
        int m = 1;
        for (int i = 0; i < list.Count; i++)
        {
            
            if (dirType == DirType.Down || dirType == DirType.Left)
            {

                m = -1;
            }

            SystemTipsBase systemTipsBase = list[list.Count - 1 - i];
            if (systemTipsBase.AlignmentType == AlignmentType.Top)
            {
                // Top-aligned tips treat y as an edge. The first tip moves half a height off the
                // anchor and later ones a full height, each becoming the new anchor.
                offset_Y = i == 0 ? cur_Y + m * systemTipsBase.Height / 2f : cur_Y + m * systemTipsBase.Height;
                systemTipsBase.transform.localPosition = new Vector3(systemTipsBase.transform.localPosition.x, offset_Y, systemTipsBase.transform.localPosition.z);
                cur_Y = systemTipsBase.transform.localPosition.y;
            }
            else if (systemTipsBase.AlignmentType == AlignmentType.Center)
            {
                offset_Y = i == 0 ? cur_Y : cur_Y + m * systemTipsBase.Height / 2f;
                systemTipsBase.transform.localPosition = new Vector3(systemTipsBase.transform.localPosition.x, offset_Y, systemTipsBase.transform.localPosition.z);
                cur_Y = systemTipsBase.transform.localPosition.y + m * systemTipsBase.Height / 2f;
            }
            else if (systemTipsBase.AlignmentType == AlignmentType.Bottom)
            {
                // Bottom-aligned tips work the other way. The first moves half a height in the
                // opposite direction, later ones sit on the anchor, and the anchor advances by a
                // full height each time.
                offset_Y = i == 0 ? cur_Y - m * systemTipsBase.Height / 2f : cur_Y;
                systemTipsBase.transform.localPosition = new Vector3(systemTipsBase.transform.localPosition.x, offset_Y, systemTipsBase.transform.localPosition.z);
                cur_Y = systemTipsBase.transform.localPosition.y + m * systemTipsBase.Height;
            }
        }
    }

    /// <summary>
    /// Keeps the original order, so the last entry is still the newest.
    /// </summary>
    List<SystemTipsBase> GetSystemTipsListByDir(List<SystemTipsBase> systemTipsList,DirType dirType = DirType.Up)
    {
        List<SystemTipsBase> list = new List<SystemTipsBase>();
        for (int i = 0; i < systemTipsList.Count; i++)
        {
            if (systemTipsList[i].DirType == dirType)
            {
                list.Add(systemTipsList[i]);
            }

        }
        return list;
    }
    

    /// <summary>
    /// Returns null when the prefab cannot be created or lacks T, and logs an error in the second
    /// case.
    /// </summary>
    T CreateTypeSystemTips<T>(SystemTipsType type, Vector2 offsetLocalPos = default(Vector2), Vector3 globalPos = default(Vector3), DirType dirType = DirType.Up) where T : MonoBehaviour
    {
        SystemTipsBase systemTipsBase = CreateSystemTips(type,offsetLocalPos, globalPos,dirType);

        if (systemTipsBase == null)
        {
            return null;
        }

        T alert = systemTipsBase.GetComponent<T>();
        if (alert == null)
        {
            Debug.LogError("[CreateTypeSystemTips<T>]==>T not find!!!");
            return null;
        }
        return alert;
    }

    SystemTipsBase CreateSystemTips(SystemTipsType type, Vector2 offsetLocalPos = default(Vector2), Vector3 globalPos = default(Vector3), DirType dirType = DirType.Up)
    {
        // The prefab path is "SystemTips/" plus the enum name, and the tip is parented to the UI
        // root.
        SystemTipsBase systemTipsBase = Singleton<HudManager>.Instance.Create<SystemTipsBase>( "SystemTips/"+type.ToString(), UIManager.mInstance.transform);
        if (systemTipsBase == null)
        {
            return null;
        }
        systemTipsBase.OnCloseHandler = CloseSystemTipsHandler;
        systemTipsBase.OnInternalAddToStageHanlder = OnInternalAddToStageHanlder;
        systemTipsBase.OnInternalRemoveFromStageHanlder = OnInternalRemoveFromStageHanlder;
        systemTipsBase.DirType = dirType;

        systemTipsBase.ResetDepth(200);

        // A globalPos of exactly zero is treated as unset, and the tip is centred on its parent in
        // local space. As a result, the world origin itself cannot be requested.
        systemTipsBase.transform.position = globalPos;
        if (globalPos == Vector3.zero)
        {
            systemTipsBase.transform.localPosition = Vector3.zero;
        }
   
        return systemTipsBase;
    }

    /// <summary>
    /// Any open alert is destroyed first. Buttons are laid out before ChangeData and InitUI, and
    /// the alert stacks under DirType.Center.
    /// </summary>
    AlertPanel CreateAlertPanel(string msg,bool twoBtn, string lab_Ok, string lab_Cancel, AlertParamer paramer, Vector2 offsetLocalPos = default(Vector2), Vector3 globalPos = default(Vector3))
    {
        CloseSystemTipsByType(SystemTipsType.AlertPanel);

        AlertPanel alert = CreateTypeSystemTips<AlertPanel>(SystemTipsType.AlertPanel, offsetLocalPos, globalPos, DirType.Center);
        alert.AlertParamer = paramer;
        alert.SetBtnShow(twoBtn);
        alert.ChangeData(msg,lab_Ok, lab_Cancel);
        alert.InitUI();
        AddSystemTips(alert, offsetLocalPos,DirType.Center);
        return alert;
    }


    void OnInternalAddToStageHanlder(SystemTipsBase systemTips)
    {
        
    }
    void OnInternalRemoveFromStageHanlder(SystemTipsBase systemTips)
    {
       
    }
}
