/*
 * Exercises ZeroFormatter serialization from Start. It serializes single CfgServer objects, a
 * 1000-entry CfgServer dictionary, a UsrQuest, a 1000-entry UsrQuest dictionary, a one-entry
 * CfgServer dictionary and a Vector3MF. The last three are deserialized back. Results stay in
 * locals and nothing is compared or logged, so only a thrown exception would reveal a failure.
 */
using UnityEngine;
using ZeroFormatter;
using System;
using System.Collections.Generic;
using Model;
using Model.Game;

public class TestZeroFormatter : MonoBehaviour {
	// Use this for initialization
	void Start () {
        Dictionary<string, CfgServer> dict = new Dictionary<string, CfgServer>();
        for (int i = 0; i < 1000; i ++)
        {
            // Ids and keys are i as a string, so all 1000 entries are distinct. Each object is
            // also serialized on its own before it goes into the dictionary.
            var cfg = new CfgServer() { id = i.ToString(),
                cfgVer = 1,
                name = "server1",
                dataId = i.ToString(),
                deleted = false,
                type = "CfgServer",
                status = ServerStatus.New,
                ver = 1,
                updatedAt = DateTime.Now
            };
            var bytes = ZeroFormatterSerializer.Serialize(cfg);
            dict[i.ToString()] = cfg;
        }
        var bytes2 = ZeroFormatterSerializer.Serialize(dict);

        UsrQuest q2 = new UsrQuest()
        {
            id = "1",
            cfgQuestId = "cfgQuestId_v1_1",

            createdAt = DateTime.Now,
            cfgRewardBundleId = "1",
            questType = QuestType.Battle,
            featuresToUnlock = new string[] { "1", "2", "3" }, 
        };
        var bytes0 = ZeroFormatterSerializer.Serialize(q2);

        Dictionary<string, UsrQuest> dict2 = new Dictionary<string, UsrQuest>();
        for (int i = 0; i < 1000; i++)
        {
            var q = new UsrQuest()
            {
                id = i.ToString(),
                cfgQuestId = "cfgQuestId_v1_1",
                createdAt = DateTime.Now,

                cfgRewardBundleId = "1",
                questType = QuestType.Battle,
                featuresToUnlock = new string[] { "1", "2", "3" },
            };

            // Keyed by q.id, which is the loop index, so the map holds 1000 entries to round-trip.
            dict2[q.id] = q;
        }

        var bytes1 = ZeroFormatterSerializer.Serialize(dict2);
        var dict3 = ZeroFormatterSerializer.Deserialize<Dictionary<string, UsrQuest>>(bytes1);
        // c2 leaves updatedAt and deleted at their defaults, so this round trip also covers unset
        // fields.
        CfgServer c2 = new CfgServer()
        {
            id = "1",
            dataId = "1",
            cfgVer = 1,
            name = "abc",
            status = ServerStatus.New,
            ver = 1,
            type = "CfgServer"
        };
        // Built with an index initializer keyed by c2.dataId, so the map holds exactly one entry.
        var bytes3 = ZeroFormatterSerializer.Serialize(new Dictionary<string, CfgServer>() { [c2.dataId] = c2 });
        var dict4 = ZeroFormatterSerializer.Deserialize<Dictionary<string, CfgServer>>(bytes3);
      

        var bytes4 = ZeroFormatterSerializer.Serialize(new Vector3MF() { x = 1, y = 2, z = 3 });
        var c3 = ZeroFormatterSerializer.Deserialize<Vector3MF>(bytes4);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
