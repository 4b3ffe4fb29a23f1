/*
 * Opens the hero detail panel and picks a Show overload from the parameters stored by SetParams.
 * OnEnter uses them once and then clears them, so a later entry shows whatever the panel shows
 * without a Show call.
 */
using game.module.equip;

public class HeroMsgStatus:PartBase<HeroMsgStatusType>
{
    HeroMsgPanel _HeroMsgPanel;
    private object[] _args;
    public HeroMsgStatus()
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
        UIManager.mInstance.Close();
        _HeroMsgPanel = UIManager.mInstance.AddOpen<HeroMsgPanel>(HudType.HeroMsgPanel, PanelCloseType.None);
        if (_args == null)
            return;

        // A HeroInfo first needs a HeroCore second and takes an optional int third that defaults
        // to 0. An int first only selects the other overload: its value is ignored, and the hero
        // comes from HeroMsgCore.curSelectedHeroId, with an optional second int defaulting to 0.
        // Any other shape opens the panel without calling Show.
        if (_args[0] is HeroInfo)
        {
            if (_args.Length == 2)
        {
                _HeroMsgPanel.Show((HeroInfo)_args[0], (HeroCore)_args[1],0);
            }
            else if (_args.Length == 3)
            {
                _HeroMsgPanel.Show((HeroInfo)_args[0], (HeroCore)_args[1],(int)_args[2]);
            }
        }
        else if (_args[0] is int)
        {
            if (_args.Length == 2)
            {
                _HeroMsgPanel.Show(Singleton<HeroMsgCore>.Instance.curSelectedHeroId, (int)_args[1]);
            }
            else if (_args.Length == 1)
            {
                _HeroMsgPanel.Show(Singleton<HeroMsgCore>.Instance.curSelectedHeroId,0);
             }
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
