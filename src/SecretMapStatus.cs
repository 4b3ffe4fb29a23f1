/*
 * Secret realm map part. Entering subscribes to the enemy-invasion view reply and to the
 * go-to-scene message, then sends the invasion view request and a C2SListSecret request; OnExit
 * removes both subscriptions. The invasion reply stores the selected hero in SecretCore and opens
 * the difficulty chooser with the message. The go-to-scene message loads the SecretMap scene after
 * clearing SecretFormationCore's battle flag.
 */
using UnityEngine;
using game.module.battle;
using game.core;

public class SecretMapStatus : PartBase<SecretMapType>
{
    private int open_type;
    int[] _args;
    public SecretMapStatus()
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
        Messenger<S2CViewEnemyInvade>.AddListener(ServerNetEvent.S2CViewEnemyInvade.ToString(), ReceiveS2CViewEnemyInvade);
        Messenger.AddListener(SecretMapChannel.Get(SecretMapMsg.SecretGoToSence), OnSecretGoToSenceHandler);
        Singleton<SecretCore>.Instance.SendViewEnemyInvade();
        Messenger<game.module.secret.C2SListSecret>.Invoke(ClientNetEvent.C2SListSecret.ToString(), new game.module.secret.C2SListSecret());
    }

    public void ReceiveS2CViewEnemyInvade(S2CViewEnemyInvade msg)
    {
        Singleton<SecretCore>.Instance.selected_hero = msg.selected_hero;
        ChooseDifficultys panel = UIManager.mInstance.Open<ChooseDifficultys>(HudType.ChooseDifficulty, PanelCloseType.None);
        panel.ChangeData(msg);
    }

    // The realm's state is in (SecretFormationCore): the map scene opens as the map view, unless
    // it is the map view already (its StatusSetting enters this state again as it loads).
    private void OnSecretGoToSenceHandler()
    {
        // For example, isBattle true loads even with a SecretScene present, while isBattle false
        // loads only when no SecretScene exists.
        if (!Singleton<SecretFormationCore>.Instance.isBattle && SingletonUnity<SecretScene>.Instance != null)
            return;
        Singleton<SecretFormationCore>.Instance.isBattle = false;
        ApplicationHelper.LoadLevel(CodeString.SecretMap);
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnExit()
    {
        base.OnExit();
        Messenger<S2CViewEnemyInvade>.RemoveListener(ServerNetEvent.S2CViewEnemyInvade.ToString(), ReceiveS2CViewEnemyInvade);
        Messenger.RemoveListener(SecretMapChannel.Get(SecretMapMsg.SecretGoToSence), OnSecretGoToSenceHandler);
    }

    public override void SetParams(params object[] args)
    {
        base.SetParams(args);
        Debug.Log("come in");
        // args[0] must be a boxed int; an empty array or another type throws.
        open_type = (int)args[0];
    }

	public override void Goto(params int[] args)
	{
		base.Goto();
		// Goto forwards no arguments to the base and keeps them in _args.
		_args = args;
	}
}
