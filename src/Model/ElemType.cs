namespace Model {
	/// <summary>
	/// Element of an attack or defence. None = 0 is no element; All applies to every element.
	/// </summary>
	public enum ElemType {
		None,
		Type1,
		Type2,
		Type3,
		Type4,
		Type5,
		All,
	}
}
