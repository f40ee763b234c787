/*
 * Kinds of mail, from system notices to alliance, spy and battle messages.
 */
namespace Model {
	public enum MailType {
		SystemGameMail,
		LoginAccountGameMail,
		InviteToAlliance,
		RequestToJoinAlliance,
		Reward,
		AccountUpdate,
		PlayerMessage,
		AllianceMessage,
		SpyInfo,
		SomeoneSpyYou,
		BattleUpdate,
		Misc,
	}
}
