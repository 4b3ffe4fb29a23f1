/// <summary>
/// Seven battle states from NOTSTART at zero; three of the names end in STOP.
/// </summary>
public enum BattleStatus {
	NOTSTART,
	PROGRESS,
	PROGRESS_GUIDE,
	END,
	GUIDE_STOP,
	GUIDE_CLICK_ATTACK_STOP,
	NEWGUIDE_STOP
}
