/*
 * Sort direction; Ascending is zero, the default value.
 */
namespace Model {
	public enum OrderType {
		Ascending,
		Descending,
	}
}
