using System;

namespace Model {
	/// <summary>
	/// One bit per trait: Tank, Speeder and Ranger are the three kinds (cv, ds and fg), Land marks
	/// ground troops and Battleship (16) marks battleships, so BsTank = Tank | Battleship. Callers
	/// test the bits with &amp;: Carrier, Destroyer and FleetGuardian are the kind bits, and Ship, BS
	/// and BC are the Battleship bit. Any is a crew that fits every battleship kind; All lists every
	/// class.
	/// </summary>
	[Flags]
	public enum CharacterClass {
		None = 0,

		Tank = 1 << 0,
		Speeder = 1 << 1,
		Ranger = 1 << 2,

		Carrier = Tank,
		Destroyer = Speeder,
		FleetGuardian = Ranger,

		LandTank = Tank | 1 << 3,
		LandSpeeder = Speeder | 1 << 3,
		LandRanger = Ranger | 1 << 3,

		Battleship = 1 << 4,
		Ship = Battleship,
		BS = Battleship,
		BC = Battleship,

		BsTank = Tank | Battleship,
		BsSpeeder = Speeder | Battleship,
		BsRanger = Ranger | Battleship,

		Mothership = 1 << 5,

		BsLegend = Battleship | 1 << 6,

		Any = Tank | Speeder | Ranger | Battleship,
		All = (1 << 7) - 1,
	}
}
