/*
 * Battle sides; A, B and Player are aliases that share the values of TeamA and TeamB.
 */
using Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Model {
	[Serializable]
	public enum Team
	{
		TeamA,
		TeamB,
		Neutral,
		A = TeamA,
		B = TeamB,
		Player = TeamA,
	}
}
