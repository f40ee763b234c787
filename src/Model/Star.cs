/*
 * Star grades, each member's value equal to its star count, zero to six.
 */
namespace Model {

	public enum Star {
		Zero,
		One,
		Twi,
		Three,
		Four,
		Five,
		Six,
	}

}
