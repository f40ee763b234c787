/*
 * Categories of skill, from Passive and Damage through Status and StatusRm.
 */
namespace Model {
	public enum SkillType {
		Passive,
		Damage,
		Heal,
		BuffAtk,
		BuffDf,
		Debuff,
		Shield,
		Status,
		StatusRm
	}
}
