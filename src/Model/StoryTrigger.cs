using System;

namespace Model {

	/// <summary>
	/// The values are sequential, not single bits. AdvQuest|ShipStar gives 3, which is CrewStar.
	/// </summary>
	[Flags]
	public enum StoryTrigger {
		
		None=0,
		AdvQuest=1,
		ShipStar=2,
		CrewStar=3,
		
		//for set piece
		CfgThing=4,

		PrepareBattle=5,

		Planet=6,
		System=7,

		//After a battle is done,offense and defence.
		AfterBattle=8,

		NotEnoughRes=9,

		DemoBattle=10,//Clan.troopXX._id,bsXX._id this battle will be replaced by demoX,Set Via Json

		Land=11,
	}
}
