/*
 * Exercises Newtonsoft.Json round trips at startup. A ServerStatus value and a list of ThingType
 * values are serialized with and without StringEnumConverter and read back, and a string-to-bool
 * dictionary is parsed from an empty object and from a two-entry object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Model;

public class TestJsonConvert : MonoBehaviour
{
	
	// Use this for initialization
	void Start()
	{
        ServerStatus eHot = ServerStatus.Hot;

        // Without a converter an enum serializes as its underlying number; StringEnumConverter
        // writes its quoted member name instead, which is the form the following reads expect.
        string s = JsonConvert.SerializeObject(eHot);
		string ss = JsonConvert.SerializeObject(eHot, new StringEnumConverter());

        ServerStatus eHot2 = JsonConvert.DeserializeObject<ServerStatus>(ss, new StringEnumConverter());

        ServerStatus eHot3 = JsonConvert.DeserializeObject<ServerStatus>("\"Hot\"", new StringEnumConverter());

        List<ThingType> tl = new List<ThingType>(){ThingType.HeadQuarter, ThingType.ResearchLab};

        s = JsonConvert.SerializeObject(tl);
        ss = JsonConvert.SerializeObject(tl, new StringEnumConverter());

        List<ThingType> tl2 = JsonConvert.DeserializeObject<List<ThingType>>(ss, new StringEnumConverter());
		foreach (var t in tl2)
		{
			
		}

        List<ThingType> tl3 = JsonConvert.DeserializeObject<List<ThingType>>("[\"HeadQuarter\",\"ResearchLab\"]", new StringEnumConverter());
		foreach (var t in tl3)
		{

		}

        // An empty JSON object yields an empty dictionary, not null.
        Dictionary<String, bool> dd = JsonConvert.DeserializeObject<Dictionary<String, bool>>("{}");

        dd = JsonConvert.DeserializeObject<Dictionary<String, bool>>("{\"1\":true,\"2\":false}");
		foreach (var t in dd)
		{

		}
	}

	// Update is called once per frame
	void Update()
	{
	}
}
