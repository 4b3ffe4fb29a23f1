/*
 * Refreshes all hero network data, opens the tavern panel and shows it according to the type of
 * the first stored parameter. A bool, an int or a ProtoItemInfo each selects its own Show
 * overload. Anything else, or no parameters, shows the default view. Parameters are cleared after
 * use, and GameStatus binds a separate instance of this class to PartType.WorldTree.
 */
using game.module.question;


public class HeroTavernStatus : PartBase<HeroTavernType>
{
    HeroTavernPanel _HeroTavernPanel;
    private object[] _args;

    public HeroTavernStatus()
    {
    }

    public override void OnWait()
    {
        base.OnWait();

        OnEnter();
    }

    public override void OnEnter()
    {
        base.OnEnter();

        // Hero data is refreshed before the panel opens and before Show is called.
        Singleton<PlayerCore>.Instance.UpdateAllHeroNetData();
        UIManager.mInstance.AddOpen(HudType.HeroTavernPanel, PanelCloseType.None);
        _HeroTavernPanel = UIManager.mInstance.AddOpen<HeroTavernPanel>(HudType.HeroTavernPanel, PanelCloseType.None);

        if (_args != null)
        {
            if (_args[0] is bool)
            {
                _HeroTavernPanel.Show((bool)_args[0]);
            }
            else if (_args[0] is int) 
            {
                _HeroTavernPanel.Show((int)_args[0]);
            }
            else if (_args[0] is ProtoItemInfo)
            {
                _HeroTavernPanel.Show((ProtoItemInfo)_args[0]);
            }
            else
            {
                _HeroTavernPanel.Show();
            }

        }
        else
        {
            _HeroTavernPanel.Show();
        }
        _args = null;

    }


    public override void Update()
    {
        base.Update();
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    public override void SetParams(params object[] args)
    {
        base.SetParams(args);
        _args = args;
    }
}
