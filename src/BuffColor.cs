/*
 * Tints a model's rim-shaded parts and can restore them. Init saves each matching child's original
 * colours and rim power, then applies the new values. Change reapplies different values to the
 * same saved parts. Clear restores the saved values and removes the component. A black main colour
 * means the current main colour is kept.
 */
using UnityEngine;
using System.Collections;

public class BuffColor : MonoBehaviour
{
    public ArrayList ChangeSaveList = new ArrayList();
    public struct ChangeSave
    {
        public Transform tf;
        public Color mainColor;
        public Color rimColor;
        public float rimPower;
    }

    public void Init(Color main, Color rim, float power)
    {
        // Iterating a Transform visits only its direct children, and only children whose material
        // uses the rim shader named here are changed.
        foreach (Transform tf in transform)
        {
            if (tf.renderer != null && tf.renderer.material.shader.name == "ProjectS/HeroRim")
            {
                ChangeSave sObj = new ChangeSave();
                sObj.tf = tf;
                sObj.mainColor = tf.renderer.material.GetColor("_Color");
                sObj.rimColor = tf.renderer.material.GetColor("_RimColor");
                sObj.rimPower = tf.renderer.material.GetFloat("_RimPower");

                // ChangeSave is a struct, so it is boxed into the ArrayList and must be cast back
                // when read.
                ChangeSaveList.Add(sObj);

                if (main != Color.black)
                {
                    tf.renderer.material.SetColor("_Color", main);
                }
                tf.renderer.material.SetColor("_RimColor", rim);
                tf.renderer.material.SetFloat("_RimPower", power);
            }
        }
    }

    public void Change(Color main, Color rim, float power)
    {
        for (int i = 0; i < ChangeSaveList.Count; i++)
        {
            ChangeSave sObj = (ChangeSave)ChangeSaveList[i];

            if (main != Color.black)
            {
                sObj.tf.renderer.material.SetColor("_Color", main);
            }
            sObj.tf.renderer.material.SetColor("_RimColor", rim);
            sObj.tf.renderer.material.SetFloat("_RimPower", power);
        }
    }

    public void Clear()
    {
        for (int i = 0; i < ChangeSaveList.Count; i++)
        {
            ChangeSave sObj = (ChangeSave)ChangeSaveList[i];

            sObj.tf.renderer.material.SetColor("_Color", sObj.mainColor);
            sObj.tf.renderer.material.SetColor("_RimColor", sObj.rimColor);
            sObj.tf.renderer.material.SetFloat("_RimPower", sObj.rimPower);
        }

        // Destroy removes only this component, at the end of the frame, not the GameObject.
        Destroy(this);
    }
}
