/*
 * Draws an immediate-mode test panel whose buttons drive the Role animator, either firing a
 * trigger or setting the sing bool, and every press also spawns all entries of EffectList. Each
 * effect is instantiated after its own delay by a separate coroutine, copies the role's position
 * and rotation at that moment, and is destroyed five seconds later.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 测试动画和特效使用类
/// </summary>
[AddComponentMenu("ProjectS_Tool/Effect Test")]
public class EffectTest : MonoBehaviour {

    [System.Serializable]
    public struct EffectStruct
    {
        public Transform Effect;
        public float Delay;
    }
    /// <summary>
    /// 角色动画
    /// </summary>
    public Animator Role;
    /// <summary>
    /// 特效
    /// </summary>
    public EffectStruct[] EffectList;


    /// <summary>
    /// OnGUI can run several times per frame, but GUI.Button returns true only on the event that
    /// completes a click, so each press fires once.
    /// </summary>
    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 20, 80, 80), "普通攻击"))
        {
            Role.SetTrigger(AnimatorType.Attack0_01.ToString());
            CreatePrefab();
        }
        if (GUI.Button(new Rect(0, 100, 80, 80), "吟唱"))
        {
            Role.SetBool("sing", true);
            CreatePrefab();
            // Every press schedules its own EndSing, so presses at 0 s and 1 s clear the bool at 5
            // s and 6 s, and the first of these ends the sing.
            Invoke("EndSing", 5.0f);
        }
        if (GUI.Button(new Rect(80, 20, 80, 80), "技能1"))
        {
            Role.SetTrigger(AnimatorType.Attack1_01.ToString());
            CreatePrefab();
        }
        if (GUI.Button(new Rect(80, 100, 80, 80), "技能2"))
        {
            Role.SetTrigger(AnimatorType.Attack2_01.ToString());
            CreatePrefab();
        }
        if (GUI.Button(new Rect(80, 180, 80, 80), "技能3"))
        {
            Role.SetTrigger(AnimatorType.Attack3_01.ToString());
            CreatePrefab();
        }
        if (GUI.Button(new Rect(80, 260, 80, 80), "技能4"))
        {
            Role.SetTrigger(AnimatorType.Attack4_01.ToString());
            CreatePrefab();
        }
        if (GUI.Button(new Rect(80, 340, 80, 80), "死亡"))
        {
            Role.SetTrigger(AnimatorType.Dead_01.ToString());
            CreatePrefab();
        }
        if (GUI.Button(new Rect(160, 20, 80, 80), "受击"))
        {
            Role.SetTrigger("hit");
            CreatePrefab();
        }
    }

    void EndSing()
    {
        Role.SetBool("sing", false);
    }

    /// <summary>
    /// 实例化预设
    /// </summary>
    void CreatePrefab()
    {

        if (EffectList.Length == 0)
            return;

        for (int i = 0; i < EffectList.Length; i++)
        {

            // Entries without an effect are skipped instead of ending the loop, so the remaining
            // effects still spawn.
            if (EffectList[i].Effect == null)
                continue;

            StartCoroutine(InstanceEffect(EffectList[i].Effect, EffectList[i].Delay));
        }

    }


    /// <summary>
    /// 实例化特效
    /// </summary>
    IEnumerator InstanceEffect(Transform tf, float delay)
    {
        yield return new WaitForSeconds(delay);

        Transform temp = Instantiate(tf) as Transform;
        // Position and rotation are read after the delay, so if the role moved in the meantime,
        // the effect appears at its new spot.
        temp.position = Role.transform.position;
        temp.eulerAngles = Role.transform.eulerAngles;
        Destroy(temp.gameObject, 5.0f);
    }


}
