/*
 * Closes the current panel and opens the hero assist panel. Parameters from SetParams are kept
 * until the next OnEnter, which passes a ProtoItemInfo in the first slot to Show and then clears
 * them. An entry without parameters therefore shows the default view.
 */
using game.module.question;


public class HeroAssistStatus:PartBase<HeroAssistStatusType>
{
    HeroAssistPanel _HeroAssistPanel;
    private object[] _args;
    public HeroAssistStatus()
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

            _HeroAssistPanel = UIManager.mInstance.AddOpen<HeroAssistPanel>(HudType.HeroAssistPanel, PanelCloseType.None);
        
            // If parameters are present but the first one is not a ProtoItemInfo, Show is not
            // called at all.
            if (_args != null)
        {
            if (_args[0] is ProtoItemInfo)
                {
                _HeroAssistPanel.Show((ProtoItemInfo)_args[0]);
            }

        }
            else
            {
                _HeroAssistPanel.Show();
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
