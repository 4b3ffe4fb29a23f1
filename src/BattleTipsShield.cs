/*
 * Row of up to three shield icons that follows a hero's header position. OnShow binds the hero and
 * calls UpdateShield, which reads the hero's shield buffs and groups them by detect type in the
 * fixed order Physic, Magic, None. Each non-empty group takes the next ShieldIcon slot and keeps
 * it only if that icon's UpdateShield returns true. The filled slots are centred and the fade
 * restarted; with no slot or no shield buff, the fade plays and CloseShield hides the row when it
 * ends. While isFollow is set, Update projects the header into UI space each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleTipsShield : BattleTipsBase {
    public int heroid;

    public List<ShieldIcon> shieldList = new List<ShieldIcon>();
    public List<Transform> tranShieldList;
    public GameObject obj;
    int index = 0;
    Vector3 worldPos = Vector3.zero;
    /// <summary>
    /// Starting x for the row, indexed by icon count minus one: one icon sits at 0, two at -19.5
    /// and 19.5, three at -39, 0 and 39.
    /// </summary>
    float[] startList = new float[] { 0, -19.5f, -39f, 0, 0 };
    public bool isFollow = false;

    HeroCore hero;

    public TweenAlpha tweenAlpha;

    public void OnShow(HeroCore _hero)
    {
        obj = this.gameObject;
        hero = _hero;
        heroid = hero.id;
        UpdateShield();
    }
    void Update()
    {
        if (isFollow && hero.avatar != null)
        {
            worldPos = hero.avatar.HeaderPos();
            // 坐标转换
            worldPos = CameraObject.Instance.mCamera.WorldToScreenPoint(worldPos);
            worldPos = GameManager.Instance.uiCamera.ScreenToWorldPoint(worldPos);
            worldPos.z = 0f;
            tran.position = worldPos;
        }
    }
    public void UpdateShield()
    {
        // index is the last filled slot, or -1 for none; a group whose icon rejects it gives its
        // slot back.
        index = -1;
        List<BuffBase> buffList = BuffManager.Instance.GetAllBuff(heroid, BuffType.Shield);
        if (buffList.Count > 0)
        {
            isFollow = true;
            List<BuffShield> shieldPhyList = GetByType(DetectType.Physic, buffList);
            if (shieldPhyList.Count > 0)
            {
                index++;
                if (!shieldList[index].UpdateShield(shieldPhyList, DetectType.Physic)) index--;
            }
            List<BuffShield> shieldMagList = GetByType(DetectType.Magic, buffList);
            if (shieldMagList.Count > 0)
            {
                index++;
                if (!shieldList[index].UpdateShield(shieldMagList, DetectType.Magic)) index--;
            }
            List<BuffShield> shieldMagPhyList = GetByType(DetectType.None, buffList);
            if (shieldMagPhyList.Count > 0)
            {
                index++;
                if (!shieldList[index].UpdateShield(shieldMagPhyList, DetectType.None)) index--;
            }

            
            if (index != -1)
            {
                Vector3 pos1 = Vector3.zero;
                pos1.x = startList[index];
                for(int i = 0;i < 3; i ++)
                {
                    if (i <= index)
                    {
                        tranShieldList[i].gameObject.SetActive(true);
                        pos1.y = tranShieldList[i].localPosition.y;
                        tranShieldList[i].localPosition = pos1;
                        pos1.x += 39;
                    }else
                    {
                        tranShieldList[i].gameObject.SetActive(false);
                    }
                }
                // Removes any CloseShield left from an earlier fade, so the icons just shown are
                // not hidden when that fade ends.
                tweenAlpha.onFinished.Clear();
                tweenAlpha.ResetToBeginning();
                tweenAlpha.Play();
            }
            else
            {
                tweenAlpha.Play();
                tweenAlpha.SetOnFinished(CloseShield);
            }

        }
        else
        {
            tweenAlpha.Play();
            tweenAlpha.SetOnFinished(CloseShield);
        }
    }

    public void CloseShield()
    {
        obj.SetActive(false);
        heroid = -1;
        isFollow = false;
    }

    public List<BuffShield> GetByType(DetectType detectType, List<BuffBase> _buffList)
    {
        List<BuffShield> _list = new List<BuffShield>();
        for (int i = 0; i < _buffList.Count; i++)
        {
            // Every buff is cast to BuffShield, so GetAllBuff for BuffType.Shield must return only
            // those; anything else throws.
            BuffShield _shield = (BuffShield)_buffList[i];
            if (_shield.detectType == detectType) _list.Add(_shield);
        }
        return _list;
    }
}
