/*
 * Loading screen that shows two teams as rows of 3D hero items, one under the top parent and one
 * under the bottom. ChangePvpData builds the rows from the PVP player info held by SecretCore.
 * ChangeGodsWarData builds them from a two-player list and also fills names, levels and star rows.
 * Created items are tracked in two lists and destroyed before each rebuild and when the panel is
 * disabled. Each row is centred on x = 0 by one shared spacing formula.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.battle;

public class PvpLoadingPanel : MonoBehaviour
{
    public Transform m_pTopParent;
    public Transform m_pBottomParent;
    public GameObject m_pGodsWarObj;
    public PvpSelectHeroItem3d m_pPvpSelectheroitem;
    public UILabel m_pLeftName;
    public UILabel m_pLeftLevel;
    public UILabel m_pRightName;
    public UILabel m_pRightLevel;
    public List<UISprite> m_pLeftStarList = new List<UISprite>();
    public List<UISprite> m_pRightStarList = new List<UISprite>();
    int m_nType = -1;

    public List<BeanCraftMatchPlayer> CraftPlayerList;

    private List<PvpSelectHeroItem3d> m_pMyList = new List<PvpSelectHeroItem3d>();
    private List<PvpSelectHeroItem3d> m_pEnemyList = new List<PvpSelectHeroItem3d>();

    void OnEnable()
    {
    }

	void OnDisable()
	{
		ClearPvpLoadHeroItem();
	}
   
    public void ChangePvpData()
    {
        CreatePvpLoadHeroItem();
    }

    /// <summary>
    /// Expects at least two players, each with at least five heroes. The first player is drawn on
    /// top and left, the second below and right.
    /// </summary>
    public void ChangeGodsWarData(List<BeanCraftMatchPlayer> crafts)
    {
        CraftPlayerList = crafts;
        CreateGodsWarLoadHeroItem();
    }

    private void Init()
    {

    }

    private void CreateGodsWarLoadHeroItem()
    {
        ClearPvpLoadHeroItem();
        if (!m_pGodsWarObj.activeSelf)
        {
            m_pGodsWarObj.SetActive(true);
        }

        m_pLeftName.text = CraftPlayerList[0].name;
        m_pLeftLevel.text = CraftPlayerList[0].level.ToString();
        // Star sprites up to the player's star count are lit and the rest are gray: a star value
        // of 3 with five sprites lights the first three.
        for (int i = 0; i < m_pLeftStarList.Count; i++)
        {
            if (i < CraftPlayerList[0].star)
            {
                m_pLeftStarList[i].spriteName = "treasureStar_light";
            }
            else
            {
                m_pLeftStarList[i].spriteName = "treasureStar_gray";
            }

        }

        m_pRightName.text = CraftPlayerList[1].name;
        m_pRightLevel.text = CraftPlayerList[1].level.ToString();
        for (int i = 0; i < m_pRightStarList.Count; i++)
        {
            if (i < CraftPlayerList[1].star)
            {
                m_pRightStarList[i].spriteName = "treasureStar_light";
            }
            else
            {
                m_pRightStarList[i].spriteName = "treasureStar_gray";
            }
        }


        // Each side always gets five heroes here, so the gap is always 6.
        int data = 5;
        int space = data == 5 ? 6 : 25;

        int width = (int)m_pPvpSelectheroitem.m_pBg.localSize.x;
        // Half the row's total width, minus half an item, gives the centre of the first item. With
        // width 100 and five items: (500 + 24) / 2 - 50 = 212, step 106, centres at -212, -106, 0,
        // 106, 212. Integer division truncates an odd total.
        int fristXPosition = (width * data + space * (data - 1)) / 2 - width / 2;
        int nToXPosition = width + space;

        for (var i = 0; i < data; i++)
        {
            PvpSelectHeroItem3d go = Instantiate(m_pPvpSelectheroitem) as PvpSelectHeroItem3d;
            go.transform.SetParent(m_pTopParent);
            go.gameObject.SetActive(true);
            go.transform.localPosition = new Vector3(-fristXPosition + i * nToXPosition, 0, 0);
            go.transform.localScale = Vector3.one;
            go.ChangeData(CraftPlayerList[0].heros[i]);
            m_pMyList.Add(go);
        }

        // Recomputed from the same inputs, so the bottom row lines up under the top one.
        space = data == 5 ? 6 : 25;
        fristXPosition = (width * data + space * (data - 1)) / 2 - width / 2;
        nToXPosition = width + space;

        for (var i = 0; i < data; i++)
        {
            PvpSelectHeroItem3d go = Instantiate(m_pPvpSelectheroitem) as PvpSelectHeroItem3d;
            go.transform.SetParent(m_pBottomParent);
            go.gameObject.SetActive(true);
            go.transform.localPosition = new Vector3(-fristXPosition + i * nToXPosition, 0, 0);
            go.transform.localScale = Vector3.one;
            go.ChangeData(CraftPlayerList[1].heros[i]);
            m_pEnemyList.Add(go);
        }
    }

    private void CreatePvpLoadHeroItem()
    {
        // Missing player info or a missing left team returns before clearing, so earlier items
        // stay in place.
        if (Singleton<SecretCore>.Instance.pvpPlayerInfo == null)
        {
            return;
        }
        if (Singleton<SecretCore>.Instance.pvpPlayerInfo.left_pvp_player == null)
        {
            return;
        }
        ClearPvpLoadHeroItem();
        int data = Singleton<SecretCore>.Instance.pvpPlayerInfo.left_pvp_player.Count;

        // Exactly five heroes get a 6 unit gap and other counts get 25. Three items of width 100
        // give (300 + 50) / 2 - 50 = 125, with centres at -125, 0, 125.
        int space = data == 5 ? 6 : 25;

        int width = (int)m_pPvpSelectheroitem.m_pBg.localSize.x;
        int fristXPosition = (width * data + space * (data - 1)) / 2 - width / 2;
        int nToXPosition = width + space;

        for (var i = 0; i < data; i++)
        {
            PvpSelectHeroItem3d go = Instantiate(m_pPvpSelectheroitem) as PvpSelectHeroItem3d;
            go.transform.SetParent(m_pTopParent);
            go.gameObject.SetActive(true);
            go.transform.localPosition = new Vector3(-fristXPosition + i * nToXPosition, 0, 0);
            go.transform.localScale = Vector3.one;
            go.ChangeData(Singleton<SecretCore>.Instance.pvpPlayerInfo.left_pvp_player[i]);
            m_pMyList.Add(go);
        }
        // A missing right team leaves only the top row built.
        if (Singleton<SecretCore>.Instance.pvpPlayerInfo.right_pvp_player == null)
        {
            return;
        }

        data = Singleton<SecretCore>.Instance.pvpPlayerInfo.right_pvp_player.Count;
        space = data == 5 ? 6 : 25;
        fristXPosition = (width * data + space * (data - 1)) / 2 - width / 2;
        nToXPosition = width + space;

        for (var i = 0; i < data; i++)
        {
            PvpSelectHeroItem3d go = Instantiate(m_pPvpSelectheroitem) as PvpSelectHeroItem3d;
            go.transform.SetParent(m_pBottomParent);
            go.gameObject.SetActive(true);
            go.transform.localPosition = new Vector3(-fristXPosition + i * nToXPosition, 0, 0);
            go.transform.localScale = Vector3.one;
            go.ChangeData(Singleton<SecretCore>.Instance.pvpPlayerInfo.right_pvp_player[i]);
            m_pEnemyList.Add(go);
        }
    }

    private void ClearPvpLoadHeroItem()
    {
        // Returns early only when both lists are empty.
        if (m_pEnemyList.Count <= 0 && m_pMyList.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < m_pEnemyList.Count; i++)
        {
            Destroy(m_pEnemyList[i].gameObject);
        }
        m_pEnemyList.Clear();
        for (int i = 0; i < m_pMyList.Count; i++)
        {
            Destroy(m_pMyList[i].gameObject);
        }
        m_pMyList.Clear();
    }
}
