/*
 * PvP room part whose entry depends on the arguments last passed to Goto; OnWait enters at once.
 */
using game.module.battle;
using UnityEngine;

public class PvpRoomStatus : PartBase<PvpRoomStatus>
{
    int[] _args;
    
    public PvpRoomStatus()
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
        // Null _args opens the room panel, and an empty array does nothing. A first value of 1
        // sends a view request and clears _args, so the next entry opens the panel.
        if (_args != null)
        {
            if (_args.Length <= 0)
            {
                return;
            }
            else
            {
                if (_args[0] == 1)
                {
                    C2SPvpViewPanel data = new C2SPvpViewPanel();
                    Messenger<C2SPvpViewPanel>.Invoke(ClientNetEvent.C2SPvpViewPanel.ToString(), data);
                    _args = null;
                }
            }
        }
        else
        {
            UIManager.mInstance.AddOpen(HudType.PvpRoomPanel, PanelCloseType.None);
        }
    }

    public override void Goto(params int[] args)
    {
        base.Goto();
        _args = args;
    }
	
}
