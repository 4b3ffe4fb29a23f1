/*
 * Ranking part: OnWait asks the server for page 0 of the player-level ranking with a C2SRank
 * message; the other hooks only run the base steps.
 */
using UnityEngine;
using game.module.question;

public class RankStatus : PartBase<RankType>{
	public RankStatus (){
	}


	public override void OnWait ()
	{
		base.OnWait();
		C2SRank rankPlayer = new C2SRank();
		rankPlayer.rank_type = IORankType.RANK_PLAYER_LEVEL;
		rankPlayer.page = 0;
		Messenger<C2SRank>.Invoke(ClientNetEvent.C2SRank.ToString(),rankPlayer);
	}

	public override void OnEnter ()
	{
		base.OnEnter ();
	}

	public override void OnExit ()
	{
		base.OnExit ();
	}

	public override void Update ()
	{
		base.Update ();
	}
}
