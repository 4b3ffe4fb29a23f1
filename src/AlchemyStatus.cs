
/// <summary>
/// Opens the alchemy panel each time the part is entered, or resumed through OnWait, and then
/// applies a one-shot selection stored earlier by SetParams. An int argument picks a hero for the
/// enchant view, and a FurnaceType argument picks a furnace tab.
/// </summary>
public class AlchemyStatus : PartBase<AlchemyStatusType>
{
    private int _selectedHeroId;
    private FurnaceType _FurnaceType;

    public override void OnWait()
    {
        base.OnWait();
        OnEnter();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        UIManager.mInstance.AddOpen<AlchemyPanel>(HudType.AlchemyPanel, PanelCloseType.None);
        if (_selectedHeroId > 0)
        {
            AlchemyPanel.Instance.SetSelectedHeroToFuMo(_selectedHeroId);
        }
        else if (_FurnaceType != FurnaceType.Enchant)
        {
            AlchemyPanel.Instance.SetSelectedTabMenuHandler((int)_FurnaceType);
        }

        // Enchant doubles as the "no tab requested" value, and the hero id is zeroed too, so a
        // later entry without fresh SetParams opens the panel with no selection applied.
        _FurnaceType = FurnaceType.Enchant;
        _selectedHeroId = 0;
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
        if (args[0] is int)
        {
            _selectedHeroId = (int)args[0];
        }
        else if (args[0] is FurnaceType)
        {
            // The hero id is cleared here so an earlier hero request cannot take priority over
            // this furnace tab in OnEnter.
            _selectedHeroId = 0;
            _FurnaceType = (FurnaceType)args[0];
        }
    }
}
