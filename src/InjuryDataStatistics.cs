/*
 * Shows per-hero damage rows for both sides of the last battle, using the data held by
 * OrcBattleManager. Each time the panel is enabled, it first finds the largest damage value among
 * both teams' heroes. It then builds one row per own hero and one per enemy hero, each with a bar
 * scaled against that maximum. Closing the panel just deactivates it, and OnDisable then destroys
 * the rows under both parents.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class InjuryDataStatistics : MonoBehaviour
{
    public GameObject HeroInjuryData;
    public GameObject EnemyInjuryData;
    public Transform m_pSelfPos;
    public Transform m_pEnemyPos;
    public UIButton sprClose;
    public UIScrollView enemyscrollview;
    public UIScrollView SelfScrollview;
    /// <summary>
    /// Largest hurtStat value seen; it is the common scale for every bar and must be set before any
    /// row is built.
    /// </summary>
    private int MaxHurt = 0;
    private void OnEnable()
    {
      // Order matters: the row builders divide by MaxHurt, so it is computed first.
      CalculationMaxHurt();
      CreateHeroHurtData();
      CreateEnemyHurtData();
      UIEventListener.Get(sprClose.gameObject).onClick = CloseHurtDataStatistics;
    }

    private void OnDisable()
    {
      ClearHeroHurtData();
    }

    private void CalculationMaxHurt()
    {
      List<HeroSimpleInfoBean> MyBaseInfoList = SingletonUnity<OrcBattleManager>.Instance.myBaseInfoList;
      List<HeroSimpleInfoBean> EnemyBaseInfoList = SingletonUnity<OrcBattleManager>.Instance.enemyBaseInfoList;
      // Heroes with no hurtStat entry are skipped, and only values above the running maximum raise
      // it.
      foreach (HeroSimpleInfoBean item in MyBaseInfoList)
      {
        if(SingletonUnity<OrcBattleManager>.Instance.hurtStat.ContainsKey(item.uuid))
        {
           if(SingletonUnity<OrcBattleManager>.Instance.hurtStat[item.uuid]>MaxHurt)
           {
              MaxHurt = SingletonUnity<OrcBattleManager>.Instance.hurtStat[item.uuid];
           }
        }
      }
      foreach (HeroSimpleInfoBean item in EnemyBaseInfoList)
      {
        if(SingletonUnity<OrcBattleManager>.Instance.hurtStat.ContainsKey(item.uuid))
        {
           if(SingletonUnity<OrcBattleManager>.Instance.hurtStat[item.uuid]>MaxHurt)
           {
              MaxHurt = SingletonUnity<OrcBattleManager>.Instance.hurtStat[item.uuid];
           }
        }
      }
    }

    private void CreateHeroHurtData()
    {
      // Resets the scroll view, its position and its clip offset before rows are added, so the
      // list starts from a fixed place.
      SelfScrollview.ResetPosition();
      SelfScrollview.transform.localPosition = new Vector3(-1,1,0);
      SelfScrollview.GetComponent<UIPanel>().clipOffset = new Vector2(0,-5);
      List<HeroSimpleInfoBean> MyBaseInfoList = SingletonUnity<OrcBattleManager>.Instance.myBaseInfoList;
      int index = 0;
      foreach (HeroSimpleInfoBean item in MyBaseInfoList)
      {
        // One row per hero, stacked downward 95 units apart (the third row sits at y -190) and
        // drawn one panel depth above this panel. UIDragScrollView lets a drag on a row scroll the
        // list.
        GameObject slefhero = (GameObject)Instantiate(HeroInjuryData);
        slefhero.transform.parent = m_pSelfPos.transform;
        slefhero.transform.localScale = Vector3.one;
        slefhero.transform.localPosition = new Vector3(0, (-index*95), -1000);
        slefhero.GetComponent<UIPanel>().depth = transform.GetComponent<UIPanel>().depth+1;
        slefhero.GetComponent<UIDragScrollView>().scrollView = SelfScrollview;
        GetHeroHurtContent m_pGetHeroHurtContent = slefhero.GetComponent<GetHeroHurtContent>();
        // A hero without a hurtStat entry shows "0".
        if (SingletonUnity<OrcBattleManager>.Instance.hurtStat.ContainsKey(item.uuid))
        {
            m_pGetHeroHurtContent.m_pHurtContent.text = SingletonUnity<OrcBattleManager>.Instance.hurtStat[item.uuid].ToString();
        }
        else
        {
            m_pGetHeroHurtContent.m_pHurtContent.text = "0";
        }
        m_pGetHeroHurtContent.pHeadquality.spriteName = "quality"+item.quality.ToString();
        HeroModel heroModel = CTable<int, HeroModel, HeroList>.Find(item.template_id);
        // Own rows use the icon name prefixed with "C"; enemy rows use the plain icon.
        m_pGetHeroHurtContent.m_pHead.spriteName = "C"+heroModel.icon;
        m_pGetHeroHurtContent.m_pLevel.text = item.level.ToString();
        // Bar fill is the row's damage, parsed back from the label, over MaxHurt; 300 of 1200
        // gives 0.25.
        m_pGetHeroHurtContent.m_pSlider.value = Convert.ToInt32(m_pGetHeroHurtContent.m_pHurtContent.text)/(float)MaxHurt;
        // There are five star slots; the first item.star of them are shown and the rest are
        // hidden.
        for (int i = 0; i < 5; i++)
        {
           if(i<item.star)
           {
              m_pGetHeroHurtContent.m_pStar[i].gameObject.SetActive(true);
           }
           else
           {
              m_pGetHeroHurtContent.m_pStar[i].gameObject.SetActive(false);
           }
        }
        index++;
      }
    }


    private void CreateEnemyHurtData()
    {
      enemyscrollview.ResetPosition();
      // Same layout as the own list, but with the enemy scroll view at its own position.
      enemyscrollview.transform.localPosition = new Vector3(157,122,0);
      enemyscrollview.GetComponent<UIPanel>().clipOffset = new Vector2(0,-5);
      List<HeroSimpleInfoBean> EnemyBaseInfoList = SingletonUnity<OrcBattleManager>.Instance.enemyBaseInfoList;
      int index = 0;
      foreach (HeroSimpleInfoBean item in EnemyBaseInfoList)
      {
        GameObject heroitem = (GameObject)Instantiate(EnemyInjuryData);
        heroitem.transform.parent = m_pEnemyPos.transform;
        heroitem.transform.localScale = Vector3.one;
        heroitem.transform.localPosition = new Vector3(0, (-index*95), -1000);
        heroitem.GetComponent<UIPanel>().depth = transform.GetComponent<UIPanel>().depth+1;
        heroitem.GetComponent<UIDragScrollView>().scrollView = enemyscrollview;
        GetHeroHurtContent m_pGetHeroHurtContent = heroitem.GetComponent<GetHeroHurtContent>();
        if (SingletonUnity<OrcBattleManager>.Instance.hurtStat.ContainsKey(item.uuid))
        {
            m_pGetHeroHurtContent.m_pHurtContent.text = SingletonUnity<OrcBattleManager>.Instance.hurtStat[item.uuid].ToString();
        }
        else
        {
            m_pGetHeroHurtContent.m_pHurtContent.text = "0";
        }
        m_pGetHeroHurtContent.pHeadquality.spriteName = "quality"+item.quality.ToString();
        HeroModel heroModel = CTable<int, HeroModel, HeroList>.Find(item.template_id);
        m_pGetHeroHurtContent.m_pHead.spriteName = heroModel.icon;
        m_pGetHeroHurtContent.m_pLevel.text = item.level.ToString();
        m_pGetHeroHurtContent.m_pSlider.value = Convert.ToInt32(m_pGetHeroHurtContent.m_pHurtContent.text)/(float)MaxHurt;
        for (int i = 0; i < 5; i++)
        {
           if(i<item.star)
           {
              m_pGetHeroHurtContent.m_pStar[i].gameObject.SetActive(true);
           }
           else
           {
              m_pGetHeroHurtContent.m_pStar[i].gameObject.SetActive(false);
           }
        }
        index++;
      }
    }

    private void ClearHeroHurtData()
    {
      // Destroys every row under both parents. Unity destroys objects at the end of the frame, so
      // childCount stays the same during each loop.
      if(m_pSelfPos.childCount>=1)
      {
          for (int i = 0; i < m_pSelfPos.childCount; i++)
          {
              Destroy(m_pSelfPos.GetChild(i).gameObject);
          }
      }

      if(m_pEnemyPos.childCount>=1)
      {
          for (int i = 0; i < m_pEnemyPos.childCount; i++)
          {
              Destroy(m_pEnemyPos.GetChild(i).gameObject);
          }
      }
    }

    /// <summary>
    /// Deactivating the panel triggers OnDisable, which removes the rows.
    /// </summary>
    private void CloseHurtDataStatistics(GameObject pbutton)
    {
      gameObject.SetActive(false);
    }
}
