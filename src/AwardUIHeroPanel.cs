/*
 * Presents a hero reward: enabling the panel replays two tweens, sets the hero's name and fills
 * five star sprites from AwardHeroPanel's current hero. ShowItem, called by the award list after a
 * use-item reply, runs a coroutine that redraws the stars from the item count. It then hides the
 * confirm button for two seconds and places an item box for the item. Confirming closes the panel,
 * pops the hero from AwardHeroPanel, and may leave the current game state or go to the lobby.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using game.module.question;



public class AwardUIHeroPanel : BasePanelScript
{
    public GameObject objBtn;
    public UILabel lb_hero_name;
    public UISprite[] stars;
    public GameObject objPartical;
    public TweenPosition tweenPositionTop;
    public TweenPosition tweenPositionBottom;
    public Transform awardstoneitem;

    public override void OnBaseStart()
    {
        base.OnBaseStart();

        // The click handler is attached once in start, not on every enable.
        UIEventListener.Get(objBtn).onClick = Ok_handler;
    }

    public override void OnBaseEnable()
    {
        base.OnBaseEnable();

        // Both tweens are re-enabled and reset on every enable, so the slide-in plays again each
        // time the panel opens.
        tweenPositionTop.enabled = true;
        tweenPositionBottom.enabled = true;
        tweenPositionTop.ResetToBeginning();
        tweenPositionBottom.ResetToBeginning();

        Singleton<NameManager>.Instance.SetName(objBtn, "getHero_btn");
        lb_hero_name.text = Locallanguage.Get(AwardHeroPanel.Instance.currentHero.heroModel.name_id);
        int _starnum = AwardHeroPanel.Instance.currentHero.mStar;
        // The loop covers five stars and lights the first mStar of them, so the stars array must
        // hold at least five sprites.
        for (int i = 0; i < 5; i++)
        {
            if (i < _starnum)
            {
                stars[i].spriteName = "star mini";
            }
            else
            {
                stars[i].spriteName = "star di";
            }
        }
        // Without a particle object, the particle replay below is skipped.
        if (objPartical == null) return;

        ParticleSystem[] particals = objPartical.GetComponents<ParticleSystem>();
        for (int i = 0; i < particals.Length; i++)
        {
            // Simulate(0) rewinds each system before Play, so the effect starts fresh instead of
            // continuing a finished run.
            particals[i].Simulate(0);
            particals[i].Play();
        }
    }

    public void Ok_handler(GameObject obj)
    {
        GetHero();
    }

    public void ShowItem(ProtoItemInfo _info)
    {
        StartCoroutine(waittime(_info));
    }

    /// <summary>
    /// Converted stones light one star per 5 stones, so a count of 15 lights stars 0 to 2. The loop
    /// stops at count, so the dim branch never runs, and it never goes past the last star sprite.
    /// </summary>
    IEnumerator waittime(ProtoItemInfo _info)
    {
        int count = _info.count / 5;
        for (int i = 0; i < count && i < stars.Length; i++)
        {
            if (i < count)
            {
                stars[i].spriteName = "star mini";
            }
            else
            {
                stars[i].spriteName = "star di";
            }
        }
        // The confirm button stays hidden for the two-second wait, so the player cannot close the
        // panel before the item box appears.
        objBtn.gameObject.SetActive(false);
        yield return new WaitForSeconds(2f);
        objBtn.gameObject.SetActive(true);
        AwardHeroPanel.Instance.DesHero();
        // The item box is placed at the origin with unit scale under the holder transform.
        ItemBox itembox = Singleton<HudManager>.Instance.CreateItemBox(awardstoneitem);
        itembox.transform.localPosition = Vector3.zero;
        itembox.transform.localScale = Vector3.one;
        itembox.ChangeData(_info, GridItemNumType.Custom);
    }



    public void GetHero()
    {
        // Closing comes before Pop, so the panel is gone before AwardHeroPanel moves to its next
        // hero.
        UIManager.mInstance.Close(HudType.AwardUIHeroPanel);
        AwardHeroPanel.Instance.Pop();

        //引导完后回到大厅 
        if (!Singleton<ModuleGuideCore>.Instance.isEnterLobby)
        {
            Singleton<GameStatus>.Instance.OnExit();
        }
        // Unused assets are unloaded before switching to the lobby, but only while
        // OrcBattleManager exists and reports the new-player guide.
        if (SingletonUnity<OrcBattleManager>.Instance != null && SingletonUnity<OrcBattleManager>.Instance.isNewGuide()) {
            Resources.UnloadUnusedAssets();
            Singleton<GameStatus>.Instance.Go(PartType.Lobby);
        }
    }
}
