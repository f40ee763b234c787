namespace Model {
	/// <summary>
	/// How a ship stack is arranged on the battle field.
	/// </summary>
	public enum Formation {
		Form1,
		Form2,
		Form3,
	}
}
