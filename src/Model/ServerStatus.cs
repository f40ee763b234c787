/*
 * Server states written as names in JSON; numbering starts at 1, so zero has no name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Model {

	
	[JsonConverter(typeof(StringEnumConverter))]
	public enum ServerStatus {
		New=1,
		Hot,
		Busy,
		Full,
		Closed,
		NotReady,
	}
}
