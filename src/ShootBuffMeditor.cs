/*
 * Fires one projectile per target that also carries a buff. msg is split on '@' into a shoot part
 * and a buff part. DoAction then plays the shoot effect for each of the first Shootid entries of
 * the avatar's search list, attaches a weapon component chosen by shoot type, and hands it damage
 * data with the buff attached.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootBuffMeditor : SkillTemplateMediator  {
    public ShootBuffMeditor()
        : base()
    { }
    #region ISkill 成员

    public override bool DoAction(string msg, AvatarBase avatar)
    {
        ShootBuffModel model = new ShootBuffModel(msg);
        List<int> list = avatar.SearchList;
        Debug.Log(" Befor shootID : " + model.shoot.Shootid + " time:" + Time.deltaTime);
        HeroCore tar = PlayerCore.Instance.FindHero(avatar.id);
        // Returns false and fires nothing when there are no targets or the avatar has no HeroCore.
        if (list.Count <= 0 || tar == null)
            return false;

        // The shot count is the smaller of Shootid and the number of targets; Shootid 3 with 2
        // targets fires 2.
        for (int i = 0; i < model.shoot.Shootid; i++)
        {
            if (i >= list.Count)
                break;

            WeaponBase weapon = null;
            FXBase fx = null;
            ShootModel shoot = model.shoot;
            {
                // shoot is a copy of the struct, so this puts the target's id in the copy while
                // model.shoot keeps the shot count for the loop.
                shoot.Shootid = list[i];
                fx = FXmanager.Instance.Play(shoot.fxModel, avatar.tran);
            }
            if (fx != null)
            {
                fx.tran.parent = null;
                if (model.shoot.shootType == ShootType.Parabola)
                {
                    weapon = fx.gameObject.AddComponent<FarWeapon>();
                }
                if (model.shoot.shootType == ShootType.Line)
                {
                    weapon = fx.gameObject.AddComponent<LineWeapon>();
                }
                else if (model.shoot.shootType == ShootType.TweenPathCurve)
                {
                    weapon = fx.gameObject.AddComponent<TweenPathWeapon>();
                }
                fx.avatarid = avatar.id;
                fx.SetLayer(avatar.mlayer);
                WeaponData d = new WeaponData();
                DamageData data = new DamageData();
                data.SetData(tar, model.shoot.detectModel, avatar.id);
                // SetData has copied detectModel (a struct) and set the copy's skill level from the
                // same sequence entry; this sets the level on the model's own detectModel.
                if (avatar.squence.Current != null)
                    model.shoot.detectModel.skillLevel = avatar.squence.Current.level;
                else
                    model.shoot.detectModel.skillLevel = 0;
                // Unlike ShootMediator, each shot's damage data carries the parsed buff.
                data.buffModel = model.buff;
                d.damageData = data;
                d.shootModel = shoot;
                weapon.Init(d);
            }
        }
        return true;
    }

    #endregion
}

[System.Serializable]
public struct ShootBuffModel
{
    public ShootModel shoot;

    public SBuffModel buff;

    public ShootBuffModel(string info)
    {
        // A msg without '@' leaves the buff part to SBuffModel(string.Empty).
        string[] temp = info.Split(new char[] { '@' });
        if (temp.Length > 0)
        {
            shoot = new ShootModel(temp[0]);
        }
        else
        {
            shoot = new ShootModel(string.Empty);
        }
        if (temp.Length > 1)
        {
            buff = new SBuffModel(temp[1]);
        }
        else
        {
            buff = new SBuffModel(string.Empty);
        }
    }

    /// <summary>
    /// Joins the two parts with '@' so the constructor can split them again.
    /// </summary>
    public string GetString()
    {
        return shoot.GetString() + "@" + buff.GetString();
    }
}
