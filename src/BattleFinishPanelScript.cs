/*
 * Battle result panel. Each time it is enabled, it rebinds its confirm button and stands one
 * winning hero model on each seat. The hero ids come from StageCore.heroListStr split on '-', and
 * the i-th id goes to mHeroSeatList[i], so the seat list needs at least as many entries as there
 * are ids. Models from the previous enable are destroyed before new ones are created. Confirm
 * leaves the stage through GameStatus.OnExit.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleFinishPanelScript : BasePanelScript
{
    #region Field
    public UIButton mButtonConfirm;

    public List<Transform> mHeroSeatList;
    private List<Transform> mHeroList;

    public List<GameObject> mStarList;

    private List<ItemBox> mBagItemList;

    private int mOldPlayerExp;
    private int mNewPlayerExp;
    private int mDeltaPlayerExp;

    private int mOldPlayerGold;
    private int mNewPlayerGold;
    private int mDeltaPlayerGold;
    #endregion

    #region Method
    void Awake()
    {
        SetShow(false);
    }

    void OnEnable()
    {
        InitVariables();
    }

    private void InitVariables()
    {
        // This runs on every enable; the handler is removed before it is added, so only one
        // OnClickConfirm handler stays registered.
        UIEventListener listener0 = UIEventListener.Get(mButtonConfirm.gameObject);
        listener0.onClick -= OnClickConfirm;
        listener0.onClick += OnClickConfirm;
        mBagItemList = new List<ItemBox>();
        InitHeroModel();
    }

    private void InitHeroModel()
    {
        DestroyHeroModel();

        mHeroList = new List<Transform>();
        // Every '-' separated piece must parse as an int, because int.Parse throws otherwise; for
        // example, "3--7" yields an empty middle piece.
        string[] splitStr = Singleton<StageCore>.Instance.heroListStr.Split('-');
        for (int i = 0; i < splitStr.Length; ++i)
        {
            HeroCore hCore = new HeroCore(int.Parse(splitStr[i]));

            // If the model manager returns null for a hero, that seat is skipped and mHeroList
            // gets no entry for it.
            AvatarBase avatar = Singleton<ModelManager>.Instance.Create<AvatarBase>(hCore.heroModel.prefab, mHeroSeatList[i].position);

            if (avatar != null)
            {
                float size = hCore.heroModel.size;
                ChangeLayer.Set(avatar.gameObject, LayerString.UI);

                mHeroList.Add(avatar.tran);

                avatar.DoAction(ACTION_NAME.ON_WIN);
                size = avatar.transform.localScale.x;
                avatar.tran.parent = mHeroSeatList[i];
                avatar.tran.localEulerAngles = new Vector3(0, 180, 0);
                // The final scale is 100 times the x scale the model had after creation, applied
                // to all three axes; for example, 0.01 becomes 1.
                avatar.tran.localScale = Vector3.one * 100 * size;
            }
        }
    }

    /// <summary>
    /// Instantiates the prefab, appends it to mHeroList and uses the new list position as the seat
    /// index, so the n-th loaded model goes to seat n-1. It is shrunk to 0.3 of its scale, turned
    /// 180 degrees, set to play the win animation and moved to its seat's layer.
    /// </summary>
    private void LoadHeroModel(Transform _HeroPrefab)
    {
        Transform newModel = (Transform)GameObject.Instantiate(_HeroPrefab);

        mHeroList.Add(newModel);

        mHeroList[mHeroList.Count - 1].parent = mHeroSeatList[mHeroList.Count - 1];
        mHeroList[mHeroList.Count - 1].localPosition = Vector3.zero;
        mHeroList[mHeroList.Count - 1].localScale *= 0.3f;
        mHeroList[mHeroList.Count - 1].localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        AniManager.mInstance.DoAct(mHeroList[mHeroList.Count - 1].GetComponent<Animator>(), AniManager.Act.win);
        CFTools.SetLayer(mHeroList[mHeroList.Count - 1], mHeroSeatList[mHeroList.Count - 1].gameObject.layer);
    }

    private void InitStageInfo()
    {
        
    }

    private void InitItem()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Destroys the models kept from the last enable. The list itself is left as is, because
    /// InitHeroModel replaces it right after this call.
    /// </summary>
    private void DestroyHeroModel()
    {
        if (mHeroList == null || mHeroList.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < mHeroList.Count; ++i)
        {
            DestroyObject(mHeroList[i].gameObject);
        }
    }

    /// <summary>
    /// 推出副本
    /// </summary>
    /// <param name="_button"></param>
    public void OnClickConfirm(GameObject _button)
    {
        Singleton<GameStatus>.Instance.OnExit();
    }
    #endregion
}
