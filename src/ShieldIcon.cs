/*
 * Shows a shield buff icon with a fill bar. UpdateShield totals current and maximum shield over
 * the given buffs, picks the icon for the detect type and sets the fill target. Update eases the
 * fill toward that target every frame at smooth units per second. A rise takes effect at once; a
 * drop is animated.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShieldIcon : MonoBehaviour
{
    public float shieldCount = 0;
    public float maxShieldCount;

    public int buffid;
    public UISprite spriteIcon;
    public UISprite spriteShield;
    public BuffType Shieldtype = BuffType.Shield;

    public Transform tran;

    float currentAmount = 1;
    public float smooth = 1;

    void Start()
    {
        tran = transform;
        smooth = 1;
    }

    public bool UpdateShield(List<BuffShield> shieldList,DetectType _detectType)
    {
        // Example: two buffs at 30/100 and 20/100 give 50/200 = 0.25. If the bar shows 0.5, it
        // stays there and Update lowers it. A zero total max becomes 1 to avoid dividing by zero.
        // It returns true only when the current total is above 0.
        shieldCount = 0;
        spriteIcon.spriteName = GetShieldSpriteName(_detectType);
        shieldCount = 0;
        maxShieldCount = 0;
        for (int i = 0; i < shieldList.Count; i++)
        {
            shieldCount += shieldList[i].shieldValue;
            maxShieldCount += shieldList[i].MaxShield;
        }
        if (maxShieldCount==0)
        {
            maxShieldCount =1;
        }
        currentAmount = shieldCount/ maxShieldCount;
        if (currentAmount >= spriteShield.fillAmount)
        {
            spriteShield.fillAmount = currentAmount;
        }

        if (shieldCount > 0)
        {
            return true;
        }
        return false;
    }

    void Update()
    {
        spriteShield.fillAmount = Mathf.MoveTowards(spriteShield.fillAmount, currentAmount, Time.deltaTime * smooth);
    }
    /// <summary>
    /// Physic, Magic and None each have their own sprite. Any other value falls back to the Physic
    /// sprite.
    /// </summary>
    public string GetShieldSpriteName(DetectType _detectType)
    {
        if (_detectType == DetectType.Physic)
        {
            return "wuliMianyi_icon";
        }
        else if (_detectType == DetectType.Magic)
        {
            return "mofaMianyi_icon";
        }
        else if (_detectType == DetectType.None)
        {
            return "quanbuMianyi_icon";
        }
        return "wuliMianyi_icon";
    }
}
