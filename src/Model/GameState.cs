namespace Model {
	/// <summary>
	/// Phase of a battle. Loading = 0 is the state of a battle not yet started.
	/// </summary>
	public enum GameState {
		Loading,
		Lobby,
		Intro,
		Cutscene,
		RunningToNextWave,
		Active,
		Paused,
		Ultimate,
		Victory,
		Defeat,
		Disconnected,
	}
}
