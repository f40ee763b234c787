/*
 * States of a mail; Unread is zero, so a default value reads as unread.
 */
namespace Model {
	public enum MailStatus {
		Unread,
		Read,
		Deleted,
	}
}
