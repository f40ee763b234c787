/*
 * Ranking boards, per planet or across all, by battle, mining, smuggling, trading or might.
 */
namespace Model {
	public enum RankType {
		Clan,
		PlanetBattle,
		PlanetMining,
		PlanetSmuggling,
		PlanetTrading,
		PlanetAll,
		AllBattle,
		AllMining,
		AllSmuggling,
		AllTrading,
		All,
		ServerMight,
	}
}
