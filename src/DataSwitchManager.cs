/*
 * Keeps one DataSwitch per sign string. PageSwitch builds it from the "Common/Switch/" prefab the
 * first time a sign is requested and reuses it after that, re-parenting, rescaling and
 * repositioning it on every call. Clear removes the entry and destroys its GameObject, so the next
 * request for that sign builds a new one.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 存着切页签的预制
/// </summary>
public class DataSwitchManager : Singleton<DataSwitchManager>
{
    private DataSwitch _PageSwitch;
    private Dictionary<string, DataSwitch> _DataSwitchPool = new Dictionary<string, DataSwitch>();

    public DataSwitch PageSwitch(string switchName,Transform parent,string sign, Vector3 localPos = default(Vector3))
    {
        // The lookup uses only sign, so a later call with a different switchName but the same sign
        // returns the switch already cached.
        if (!_DataSwitchPool.ContainsKey(sign))
        {
            GameObject Switch = Singleton<HudManager>.Instance.Create("Common/Switch/" + switchName, parent);
            Switch.name = switchName;
            _PageSwitch = Switch.GetComponent<DataSwitch>();
            _DataSwitchPool.Add(sign, _PageSwitch);
        }
        else
        {
            _PageSwitch = _DataSwitchPool[sign];
        }
        _PageSwitch.transform.parent = parent;
        _PageSwitch.transform.localScale = Vector3.one;
        _PageSwitch.transform.localPosition = localPos;
        _PageSwitch.Sign = sign;
        return _PageSwitch;

    }

    //销毁预制
    public void Clear(string sign)
    {
        if (!_DataSwitchPool.ContainsKey(sign)) return;
        DataSwitch dataSwitch = _DataSwitchPool[sign];
        _DataSwitchPool.Remove(sign);
        Object.Destroy(dataSwitch.gameObject);
    }
}
