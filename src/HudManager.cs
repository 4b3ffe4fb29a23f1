/*
 * Builds UI objects from prefabs. Create(HudType) finds the HudResModel whose module matches the
 * enum name and loads path + module through HudLoader. It then parents the instance and hands the
 * model to any BasePanelScript on it. The string and generic Create overloads and CreateOrc share
 * one instantiate-and-attach routine, with CreateOrc loading through OrcLoader instead. The
 * Create…Box helpers load fixed Common prefabs and return their component.
 */
using UnityEngine;

public class HudManager : Singleton<HudManager>
{
    public GameObject Create(HudType hudType, Transform parent)
    {
        HudResModel hudResModel;
        hudResModel = GetHudResModel(hudType.ToString());

        // GetHudResModel returns an empty model when no row matches, and a null path is the signal
        // to return null here.
        if (hudResModel.path == null)
            return null;
        GameObject go = Create(hudResModel.path + hudResModel.module, parent);
        BasePanelScript basePanel = go.GetComponent<BasePanelScript>(); 
        // Panels receive their table row so they can read their own settings; prefabs without
        // BasePanelScript are returned as is.
        if (basePanel != null)
        {
            basePanel.SetPanel(hudResModel);
        }
        return go;
    }

    HudResModel GetHudResModel(string name)
    {
        // Linear scan over the whole table; the first row whose module equals the name wins.
        for (int i = 0; i < CTable<int, HudResModel, HudResList>.list.Count; i++)
		{
			HudResModel hudResModel = CTable<int, HudResModel, HudResList>.list[i];
			if (hudResModel.module == name)
			{
				return hudResModel;
			}
		}
        Debug.LogError("HudResModel not find:" + name);
        return new HudResModel();
    }

    public GameObject Create(string path, Transform parent)
    {
        GameObject go = (GameObject)Object.Instantiate(Singleton<HudLoader>.Instance.Load(path));
        if (go == null)
            return null;

        // The parent is set before local position and scale, because those are relative to the
        // parent. The instance then sits at the parent's origin with unit scale.
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public GameObject CreateOrc(string path, Transform parent)
    {
        // Same attach steps as Create(string), but the prefab comes from OrcLoader.
        GameObject go = (GameObject)Object.Instantiate(Singleton<OrcLoader>.Instance.Load(path));
        if (go == null)
            return null;

        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public T Create<T>(string path, Transform parent) where T : MonoBehaviour
    {
        GameObject go = (GameObject)Object.Instantiate(Singleton<HudLoader>.Instance.Load(path));
        if (go == null)
        {
            Debug.LogError("Path Error:" + path);
            return null;
        }

        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        T script = go.GetComponent<T>();
        // If T is missing, the instance has already been created and parented but the caller
        // receives null.
        if (script == null)
        {
            Debug.LogError("[AddOpen<T>]==>T not find!!!");
            return null;
        }
        return script;
    }

    /// <summary>
    /// 创建道具框
    /// </summary>
    /// <param name="parent">父节点</param>
    /// <param name="localPos">本地位置</param>
    /// <param name="small">小型物品框</param>
    public ItemBox CreateItemBox(Transform parent, Vector3 localPos = default(Vector3), bool small = false)
    {
        GameObject go = Object.Instantiate(Singleton<HudLoader>.Instance.Load("Common/ItemBox")) as GameObject;
        go.transform.parent = parent;
        go.transform.localScale = Vector3.one;
        if (small)
        {
            // Small boxes are the same prefab scaled to 0.65 in x and y; HeroBox instead picks a
            // separate small prefab.
            go.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
        }
        go.transform.localPosition = localPos;
        ItemBox itemBox = go.GetComponent<ItemBox>();
        return itemBox;
    }
    /// <summary>
    /// 创建武将框
    /// </summary>
    /// <param name="parent">父节点</param>
    /// <param name="localPos">本地位置</param>
    /// <param name="small">小型物品框</param>
    public HeroBox CreateHeroBox(Transform parent, Vector3 localPos = default(Vector3), bool small = false)
    {
        // The small flag chooses the prefab path, so scale stays at one.
        GameObject go = Object.Instantiate(Singleton<HudLoader>.Instance.Load(small ? "Common/HeroSmallBox" : "Common/HeroBox")) as GameObject;
        go.transform.parent = parent;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = localPos;
        HeroBox hreoBox = go.GetComponent<HeroBox>();
        return hreoBox;
    }

    /// <summary>
    /// 创建武将头像框
    /// </summary>
    /// <param name="parent">父节点</param>
    /// <param name="localPos">本地位置</param>
    public GameObject CreateHeadImage(Transform parent, Vector3 localPos = default(Vector3))
    {
        GameObject go = Object.Instantiate(Singleton<HudLoader>.Instance.Load("Common/HeroHead")) as GameObject;
        go.transform.parent = parent;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = localPos;
        return go;
    }

    /// <summary>
    /// 创建技能框
    /// </summary>
    /// <param name="parent">父节点</param>
    /// <param name="localPos">本地位置</param>
    public SkillBox CreateSkillBox(Transform parent, Vector3 localPos = default(Vector3))
    {
        GameObject go = Object.Instantiate(Singleton<HudLoader>.Instance.Load("Common/SkillBox")) as GameObject;
        go.transform.parent = parent;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = localPos;
        SkillBox skillBox = go.GetComponent<SkillBox>();
        return skillBox;
    }

    /// <summary>
    /// 创建装备框
    /// </summary>
    /// <param name="parent">父节点</param>
    /// <param name="localPos">本地位置</param>
    public EquipBox CreateEquipBox(Transform parent, Vector3 localPos = default(Vector3))
	{
		GameObject go = Object.Instantiate(Singleton<HudLoader>.Instance.Load("Common/EquipBox")) as GameObject;
		go.transform.parent = parent;
        go.transform.localScale = Vector3.one;
		go.transform.localPosition = localPos;
		EquipBox equipBox = go.GetComponent<EquipBox>();
		return equipBox;
	}
}
