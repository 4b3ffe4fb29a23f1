/*
 * Spawns projectiles for a shoot skill event and defines the data they carry. DoAction parses msg
 * into a ShootModel and, for each of the first Shootid targets in the avatar's search list, plays
 * the shoot effect and attaches a weapon chosen by shoot type. It then initialises that weapon
 * with a WeaponData holding fresh DamageData and a per-shot copy of the model.
 */
using UnityEngine;
using System.Collections.Generic;


public class ShootMediator : SkillTemplateMediator
{

    public ShootMediator()
        : base()
    {
    }
    #region ISkill 成员

    public override bool DoAction(string msg, AvatarBase avatar)
    {
        ShootModel model = new ShootModel(msg);
        // Every effect played from this model gets a removal time of 1000, overriding the value
        // from the fx section.
        model.fxModel.removeTime = 1000f;
        List<int> list = avatar.SearchList;
        Debug.Log(" Befor shootID : " + model.Shootid + " time:" + Time.deltaTime);
        HeroCore tar = PlayerCore.Instance.FindHero(avatar.id);
        // Returns false when there are no targets or the avatar has no HeroCore; otherwise it
        // returns true, even if no effect could be played.
        if (list.Count <= 0 || tar == null)
            return false;

        for (int i = 0; i < model.Shootid; i++)
        {
            if (i >= list.Count)
                break;

            WeaponBase weapon = null;
            FXBase fx = null;
            // ShootModel is a struct, so shoot is a per-shot copy; setting its Shootid to the
            // target id leaves model.Shootid as the shot count for the loop condition.
            ShootModel shoot = model;
            {
                shoot.Shootid = list[i];
                fx = FXmanager.Instance.Play(model.fxModel, avatar.tran);
            }
            if (fx != null)
            {
                // Clearing the parent leaves the projectile at the scene root, so it no longer
                // follows any transform it was attached to.
                fx.tran.parent = null;
                if (model.shootType == ShootType.Parabola)
                {
                    weapon = fx.gameObject.AddComponent<FarWeapon>();
                }
                // This is a separate if, not an else-if: a Parabola shot keeps its FarWeapon
                // because neither branch below matches Parabola.
                if (model.shootType == ShootType.Line)
                {
                    weapon = fx.gameObject.AddComponent<LineWeapon>();
                }
                else if (model.shootType == ShootType.TweenPathCurve)
                {
                    weapon = fx.gameObject.AddComponent<TweenPathWeapon>();
                }
                fx.avatarid = avatar.id;
                fx.SetLayer(avatar.mlayer);
                WeaponData d = new WeaponData();
                DamageData data = new DamageData();
                data.SetData(tar, model.detectModel, avatar.id);
                // The level comes from the avatar's current sequence entry, or 0 when there is
                // none, and is written to model after this shot's SetData call.
                if (avatar.squence.Current != null)
                    model.detectModel.skillLevel = avatar.squence.Current.level;
                else
                    model.detectModel.skillLevel = 0;
                d.damageData = data;
                d.shootModel = shoot;
                weapon.Init(d);
            }
        }
        return true;
    }

    #endregion
}
#region WeaponData
/// <summary>
/// Bundle handed to a weapon's Init: the damage to apply and the per-shot ShootModel.
/// </summary>
public class WeaponData
{
    public int index;
    public DamageData damageData;
    public ShootModel shootModel;
}
#endregion


#region shoot模型
[System.Serializable]
public struct ShootModel
{
    public float time;

    public iTween.LoopType looptype;

    public iTween.EaseType easetype;

    public int Shootid;

    public ShootType shootType;

    public float parabolaHeight;

    public int UseHeroCount;

    public int lockY;

    public FxModel fxModel;

    public DetectModel detectModel;

    /// <summary>
    /// Sections are split on '|' first: parameters, then FxModel, then DetectModel. A missing
    /// section is built from string.Empty.
    /// </summary>
    public ShootModel(string info)
    {
        string[] tempArray = info.Split(new char[] { '|' });
        string[] sarray = new string[1];
        if (tempArray.Length > 0)
        {
            sarray = tempArray[0].Split(new char[] { ',' });
        }
        int index = 0;
        // A missing parameter takes the else-branch value, while a present but unreadable one ends
        // as 0. So an absent shoot count fires once, and an empty one fires nothing.
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out time);
        }
        else
        {
            time = 0;
        }
        index++;
        if (index < sarray.Length)
        {
            int type = 0;
            int.TryParse(sarray[index], out type);
            looptype = (iTween.LoopType)type;
        }
        else
        {
            looptype = iTween.LoopType.none;
        }
        index++;
        if (index < sarray.Length)
        {
            int type = 0;
            int.TryParse(sarray[index], out type);
            easetype = (iTween.EaseType)type;
        }
        else
        {
            easetype = iTween.EaseType.easeOutCirc;
        }
        index++;
        if (index < sarray.Length)
        {
            int.TryParse(sarray[index], out Shootid);
        }
        else
        {
            Shootid = 1;
        }
        index++;
        if (index < sarray.Length)
        {
            int type = 0;
            int.TryParse(sarray[index], out type);
            shootType = (ShootType)type;
        }
        else
        {
            shootType = ShootType.Line;
        }
        index++;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out parabolaHeight);
        }
        else
        {
            parabolaHeight = 2;
        }
        index++;
        if (index < sarray.Length)
        {
            int.TryParse(sarray[index], out UseHeroCount);
        }
        else
        {
            UseHeroCount = 0;
        }
        index++;
        if (index < sarray.Length)
        {
            int.TryParse(sarray[index], out lockY);
        }
        else
        {
            lockY = 0;
        }

        if (tempArray.Length > 1)
        {
            fxModel = new FxModel(tempArray[1]);
        }
        else
        {
            fxModel = new FxModel(string.Empty);
        }
        if (tempArray.Length > 2)
        {
            detectModel = new DetectModel(tempArray[2]);
        }
        else
        {
            detectModel = new DetectModel(string.Empty);
        }
    }

    public string GetString()
    {
        return time.ToString() + "," + (int)looptype + "," + (int)easetype + "," + Shootid + "," + (int)shootType + "," + parabolaHeight.ToString() + "," + UseHeroCount + "," + lockY + "|" + fxModel.GetString() + "|" + detectModel.GetString();
    }
}
#endregion
