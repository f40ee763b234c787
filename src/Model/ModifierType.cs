namespace Model {
	/// <summary>
	/// None = 0, and the stat kinds start at 1.
	/// </summary>
	public enum ModifierType {

		None = 0,

		//new 20200604
		Atk=1,
		Def=2,
		Hp=3,

		Support=4,//Suppotr type will handle all supporter.Now we use "Aux" 
	}
}
