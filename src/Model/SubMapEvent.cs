namespace Model {
	public enum SubMapEvent {
		None,

		BuildingFinshed,//T3
		CreateMine,//T5.3

		Arrive,//T2.5.1
		ArriveMine,//T5.5.1

		BackToMothership,//T3.3.1
		
		Attack,//T3.10
	}
}
