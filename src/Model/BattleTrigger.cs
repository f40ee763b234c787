namespace Model {
	/// <summary>
	/// Battle events a buff can react to; "Rcv" is the receiving side of the same event.
	/// </summary>
	public enum BattleTrigger {
		OnAtk,
		OnAtkRcv,
		OnHit,
		OnHitRcv,
		OnCrit,
		OnCritRcv,
		OnKill,
		OnDeath,
		OnHeal,
		OnHealRcv,
		OnBuff,
		OnBuffRcv,
		OnDebuff,
		OnDebuffRcv,
		OnExpire,
	}
}
