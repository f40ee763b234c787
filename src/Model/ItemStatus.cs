/*
 * Lifecycle states of an item; Normal is zero, the default value.
 */
namespace Model {
	public enum ItemStatus {
		Normal,
		Equipped,
		Removed,
		OnSale,
		Salvaged,
		Crafting,
		Sold,
	}
}
